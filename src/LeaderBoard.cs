/// <summary>
/// Leaderboard reply data: a count, the top-percentile values and the monthly time and reward.
/// </summary>
public class LeaderBoard
{
    public int count;
    public int Top1Percent;
    public int Top5Percent;
    public int Top20Percent;
    public int Top50Percent;
    public int MonthlyRemainingSeconds;
    public int MonthlyRewardLeaderBoard;
}
