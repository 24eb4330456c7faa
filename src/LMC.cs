/// <summary>
/// Scores kill points at 10 per ship and 15 per helicopter (3 ships and 2 helicopters give 60) and
/// holds the current level's data.
/// </summary>
public static class LMC
{
    const int KpPerShip = 10;
    const int KpPerHelicopter = 15;

    public static LevelData currentLevelData;

    public static int calculateKp(LevelData data)
    {
        return data.ships * KpPerShip + data.helicopters * KpPerHelicopter;
    }
}
