/// <summary>
/// Holds the kill points that every leaderboard request sends.
/// </summary>
public class GangBO
{
    public int killPoints;
}
