/*
 * Fills the leaderboard text meshes from a server reply, and OnMonthlyPressed requests the monthly
 * board and redraws it only when the reply succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardViewHandler : MonoBehaviour
{
    public TextMesh killPointsText;
    public TextMesh topText;
    public TextMesh remainingTimeText;
    public TextMesh rewardText;
    public TextMesh newsText;

    public void SetupLeaderboard(LeaderBoard board, int seconds, int reward, int type, List<LeaderBoardNewsBo> news)
    {
        killPointsText.text = "" + board.count;
        topText.text = "Top 1%: " + board.Top1Percent + "\nTop 5%: " + board.Top5Percent + "\nTop 20%: " + board.Top20Percent + "\nTop 50%: " + board.Top50Percent;
        // Whole days and hours only: 93784 seconds shows "1 days 2 hours", and the minutes are
        // dropped.
        remainingTimeText.text = seconds / 86400 + " days " + seconds % 86400 / 3600 + " hours";
        rewardText.text = "" + reward;
        // Left empty when the reply has no news list or an empty one.
        newsText.text = news != null && news.Count > 0 ? news[0].News : "";
    }

    public void OnMonthlyPressed()
    {
        ServerCallHandler.LoadLeaderboard(this, ServerConstants.LEADERBOARD_TYPE_MONTHLY, (code, msg, board, news) =>
        {
            if (code == ServerConstants.ResponceStatusCodes.Success)
                SetupLeaderboard(board, board.MonthlyRemainingSeconds, board.MonthlyRewardLeaderBoard, ServerConstants.LEADERBOARD_TYPE_MONTHLY, news);
        });
    }
}
