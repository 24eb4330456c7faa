/// <summary>
/// One news line from a leaderboard reply; the view shows only the first.
/// </summary>
public class LeaderBoardNewsBo
{
    public string News;
}
