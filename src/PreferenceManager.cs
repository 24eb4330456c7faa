/*
 * Stores settings in PlayerPrefs as 0/1 ints, with sound, music and notifications on by default
 * and the other flags off, and works out the player's level from total XP.
 */
using UnityEngine;

public static class PreferenceManager
{
    public const string LevelNumberKey = "LevelNumber";
    public const string SelectedGunKey = "SelectedGun";
    const string AdsRemovedKey = "AdsRemoved";
    const string SoundKey = "Sound";
    const string MusicKey = "Music";
    const string NotificationKey = "Notification";
    const string HasLogInKey = "HasLogIn";
    const string HasRatedUsKey = "HasRatedUs";
    const string GameTutorialShownKey = "GameTutorialShown";
    const int XpPerLevel = 100;

    /// <summary>
    /// Only a stored 1 reads as true; any other value reads as false.
    /// </summary>
    static bool GetFlag(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue) == 1; }
    static void SetFlag(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

    /// <summary>
    /// An unset level number and an unset selected gun both read as 1.
    /// </summary>
    public static int getLevelNumber() { return PlayerPrefs.GetInt(LevelNumberKey, 1); }
    public static int getSelectedGun() { return PlayerPrefs.GetInt(SelectedGunKey, 1); }
    public static void setGameTutorialShown() { SetFlag(GameTutorialShownKey, true); }

    public static bool AdsRemoved { get { return GetFlag(AdsRemovedKey); } set { SetFlag(AdsRemovedKey, value); } }
    public static bool HasLogIn { get { return GetFlag(HasLogInKey); } set { SetFlag(HasLogInKey, value); } }
    public static bool HasRatedUs { get { return GetFlag(HasRatedUsKey); } set { SetFlag(HasRatedUsKey, value); } }

    public static bool getSoundStatus() { return GetFlag(SoundKey, 1); }
    public static void setSoundStatus(bool on) { SetFlag(SoundKey, on); }
    public static bool getMusicStatus() { return GetFlag(MusicKey, 1); }
    public static void setMusicStatus(bool on) { SetFlag(MusicKey, on); }
    public static bool getNotificationStatus() { return GetFlag(NotificationKey, 1); }
    public static void setNotificationStatus(bool on) { SetFlag(NotificationKey, on); }

    // Level n needs XpPerLevel * n XP to reach level n + 1.
    public static int getXP_LEVEL(ref int current, ref int required)
    {
        int level = 1;
        current = Constants.getPlayerXp();
        // With 350 XP, level 1 uses 100 and leaves 250, level 2 uses 200 and leaves 50, and 50 <
        // 300, so the result is level 3 with current 50 and required 300.
        while (current >= (required = XpPerLevel * level))
        {
            current -= required;
            level++;
        }
        return level;
    }

    public static int getXP_LEVEL()
    {
        // For callers that need only the level number.
        int current = 0, required = 0;
        return getXP_LEVEL(ref current, ref required);
    }
}
