/// <summary>
/// Ship and helicopter counts for one level, read from JSON.
/// </summary>
[System.Serializable]
public class LevelData
{
    public int ships;
    public int helicopters;
}
