/// <summary>
/// Passes design event names on to GameAnalytics.
/// </summary>
public static class GAManager
{
    public static void LogDesignEvent(string eventName)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName);
    }
}
