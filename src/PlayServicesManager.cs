/*
 * Opens the platform's achievements screen and reports an achievement at 100 percent, logging
 * whether the report succeeded.
 */
using UnityEngine;

public static class PlayServicesManager
{
    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100, success => Debug.Log("Achievement " + id + " unlocked: " + success));
    }
}
