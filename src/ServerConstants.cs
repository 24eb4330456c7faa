/*
 * Holds the game's build flags, server status codes, server page names and JSON key names, plus
 * helpers that turn objects into ciphered JSON and back to text and check gang names.
 * GetJSONFromObject serializes with Newtonsoft.Json and then runs GetEncryptedText, which
 * GetDecryptedText undoes with the same private key. IMEI_VALUE and SessionID are writable
 * statics, so any code that sets them changes the value for every later reader.
 */
using System;
using System.Linq;
using System.Text;

public static class ServerConstants
{
    public const bool IS_DEBUG_BUILD = false;
    public const int BuildType = 2;
    public const int AppType = 2600;

    public const String GAME_NAME = "modern_warship_combat_3d";


    public const string MarketGoogle = "google";

    #region "debug"

    /// <summary>
    /// Static rather than const, so it can be overwritten at runtime and is shared by every reader.
    /// </summary>
    public static string IMEI_VALUE = "testimei";

    /// <summary>
    /// Starts at "-1" and, being a writable static, holds whatever value was last assigned.
    /// </summary>
    public static string SessionID = "-1";

    #endregion

    /// <summary>
    /// Every member has an explicit number, and the numbers jump from 14 to 20, so changing a
    /// number changes which member a given integer maps to.
    /// </summary>
    public enum ResponceStatusCodes
    {
        NoResponce = 0,
        Success = 1,
        ForceUpdateBuild = 2,
        UserDoesNotExist = 3,
        ServerBusy = 4,
        DuplicateValues_EMAIL_IMEI_NAME = 5,
        DuplicateEmail = 6,
        StoreNoItemFound = 7,
        StoreNotEnoughCash = 8,
        StoreNotEnoughGold = 9,
        EnergyHealthStatsAlreadyFull = 10,
        NotEnoughEnergy = 11,
        InvalidDatainSync = 12,
        NotEnoughHealth = 13,
        InAppFailed = 14,
        FailToupdate = 20,
    }

    public const string VerificationKey = "YOUR_VERIFICATION_KEY";

    /// <summary>
    /// Both cipher methods read this key, so text ciphered under one key value cannot be turned
    /// back with a different one.
    /// </summary>
    private const string EncryptionKey = "YOUR_ENCRYPTION_KEY";

    #region gw3d page names

    public const string PageName_Login = "gw3d_login.aspx";
    public const string PageName_Register = "gw3d_register.aspx";
    public const string PageName_GetWeapons = "gw3d_getweaponsList.aspx";
    public const string PageName_Store = "gw3d_store.aspx";
    public const string PageName_Refill = "gw3d_AvailstatsRefill.aspx";
    public const string PageName_Sync = "gw3d_sync.aspx";
    public const string PageName_MissionComplete = "gw3d_MissionCompleted.aspx";
    public const string PageName_Leaderboard = "gw3d_LeadersBoard.aspx";
    public const string PageName_InappGoldPurchase = "gw3d_inAppServerLogs.aspx";
    public const string PageName_ItemUpgrades = "gw3d_InappGoldPurchase.aspx";

    #endregion

    public const string responseStatusSuccess = "Success";
    public const string responseStatusFailure = "Failure";

    #region "refill"

    public const int REFILL_TYPE_HEALTH = 1;
    public const int REFILL_TYPE_ENERGY = 2;
    public const int REFILL_TYPE_STAMINA = 3;

    #endregion

    #region "leaderboard"

    public const int LEADERBOARD_TYPE_DAILY = 1;
    public const int LEADERBOARD_TYPE_WEEKLY = 2;
    public const int LEADERBOARD_TYPE_MONTHLY = 3;

    #endregion

    #region "Sync Mission Start Status"

    public const int SyncMissionStartStatus_SyncOnly = 0;
    public const int SyncMissionStartStatus_DeductEnergy = 1;

    #endregion

    #region "response strings"

    public const string Responce_NoInternetError = "Please connect to internet.";
    public const string Responce_ServerTimedOut = "An Error occurred. Please retry.";
    public const string Responce_ExceptionString = "An Error occurred. Please retry.";

    #endregion

    public const string keyGangInfoKey = "Ganginfo";
    public const string keyAppInfoKey = "appInfo";
    public const string keyResponseStatus = "ResponseStatus";
    public const string keygetWeaponCategory = "weaponsList";
    public const string keyWeaponList = "weapons";
    public const string keyLeaderBoard = "LeaderBoard";
    public const string KeyLeaderBoardNews = "LeaderBoardNews";
    public const string KeyInAppPurchase = "InAppPurchase";

    public static String GetJSONFromObject(object val)
    {
        return GetEncryptedText(Newtonsoft.Json.JsonConvert.SerializeObject(val));
    }

    /// <summary>
    /// Deserializes the string exactly as given and applies no cipher, so text from
    /// GetJSONFromObject must go through GetDecryptedText first.
    /// </summary>
    public static T GetValueFromJSON<T>(String json)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
    }

    /// <summary>
    /// Each char is XORed with every key char in turn. XOR is associative, so the net effect is one
    /// XOR with the combined key value, and the output has the same length as the input. A null
    /// text throws at the Length read.
    /// </summary>
    public static string GetEncryptedText(string text)
    {
        string plainText = text;
        StringBuilder sb = new StringBuilder(plainText);
        StringBuilder output = new StringBuilder(plainText.Length);
        char c;
        for (int i = 0; i < plainText.Length; i++)
        {
            c = sb[i];
            for (int j = 0; j < EncryptionKey.Length; j++)
            {
                c = (char)(c ^ EncryptionKey[j]);
            }
            output.Append(c);
        }
        return output.ToString();
    }

    /// <summary>
    /// XORs with the key chars in reverse order. XOR order does not change the result, so this
    /// gives the same output as GetEncryptedText. Applying either one twice returns the original
    /// text.
    /// </summary>
    public static String GetDecryptedText(String text)
    {
        string plainText = text;
        StringBuilder sb = new StringBuilder(plainText);
        StringBuilder output = new StringBuilder(plainText.Length);
        char c;
        for (int i = 0; i < plainText.Length; i++)
        {
            c = sb[i];
            for (int j = EncryptionKey.Length - 1; j >= 0; --j)
            {
                c = (char)(c ^ EncryptionKey[j]);
            }
            output.Append(c);
        }
        return output.ToString();
    }

    /// <summary>
    /// Accepts 1 to 20 chars from letters, digits, underscore and hyphen: "Sea_Wolves-7" passes,
    /// while "Sea Wolves" fails on the space and a 21-char name fails on length.
    /// </summary>
    public static bool ValidateGangName(String name)
    {
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^[_A-Za-z0-9-]{1,20}$");
        return reg.Match(name).Success;
    }
}
