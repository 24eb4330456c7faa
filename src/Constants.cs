/*
 * Holds global flags shared between scenes, reads gold, cash and XP from PlayerPrefs with starting
 * values for unset keys, checks gun unlocks and wraps text for TextMesh.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Constants
{
    public enum Android_Scene { MENU, STORE }

    public const string GoldKey = "Gold";
    public const string CashKey = "Cash";
    public const string XpKey = "XP";
    public const string GunUnlockedKey = "GunUnlocked";
    /// <summary>
    /// These are what a new player reads: 20 gold, 1000 cash and 0 XP until the keys are written.
    /// </summary>
    const int StartGold = 20;
    const int StartCash = 1000;
    const int StartXp = 0;

    public static bool isBackButtonDisabled;
    public static bool FromNextOrMenu;
    public static bool isComingFromGameplay;
    public static bool FromNext;
    public static bool isComingFromTutorial;
    public static bool ShouldShowLevelUp;
    public static Android_Scene Current_Scene;
    public static string IAPEventFlowString;
    public static int Selected_Level;
    public static bool LevelSwitchFromMenu;
    public static int Bullet_Fired;
    public static int CURRENT_EPISODE = 1;
    public static bool CashSelected;
    public static int CashReward;
    public static string Level_Message;
    public static int Level_XP;
    public static bool CurrentLevelRequiresSniper;
    public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();
    public static GangBO CachedServerData_GangBO = new GangBO();

    /// <summary>
    /// Only FromNextOrMenu is cleared; every other flag keeps its value.
    /// </summary>
    public static void reset()
    {
        FromNextOrMenu = false;
    }

    public static int getPlayerCoins() { return PlayerPrefs.GetInt(GoldKey, StartGold); }
    public static int getPlayerCash() { return PlayerPrefs.GetInt(CashKey, StartCash); }
    public static int getPlayerXp() { return PlayerPrefs.GetInt(XpKey, StartXp); }
    /// <summary>
    /// Spending gold writes a negative amount through ServerPreference.AddGold.
    /// </summary>
    public static void decrementPlayerCoins(int n) { ServerPreference.AddGold(-n); }

    public static bool getIsGunUnLocked(int gun)
    {
        // Gun 1 is always unlocked; any other gun needs its own key, such as "GunUnlocked3", set
        // to 1.
        return gun == 1 || PlayerPrefs.GetInt(GunUnlockedKey + gun) == 1;
    }

    // TextMesh does not wrap, so lines are broken at spaces to at most width characters.
    public static string ResolveTextSize(string text, int width)
    {
        var lines = new List<string>();
        foreach (string paragraph in text.Split('\n'))
        {
            string line = "";
            foreach (string word in paragraph.Split(' '))
            {
                // With width 10, "aa bbb cccc dd" gives "aa bbb" and then "cccc dd", because
                // adding cccc would make 11; a word longer than the width still gets a line of its
                // own.
                if (line.Length > 0 && line.Length + 1 + word.Length > width)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                    line = line.Length > 0 ? line + " " + word : word;
            }
            // Each paragraph's last line is kept, so the input's own line breaks are preserved.
            lines.Add(line);
        }
        return string.Join("\n", lines);
    }
}
