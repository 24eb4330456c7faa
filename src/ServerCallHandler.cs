/*
 * Sends requests to the server as form posts. Each public call builds an anonymous request with
 * the device IMEI, and Post turns it into JSON in a data field, waits in a coroutine for the
 * reply, decrypts and parses it, and gives the callback a status code, a message and the JSON. The
 * public methods then take their own fields from that JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Codes = ServerConstants.ResponceStatusCodes;

public static class ServerCallHandler
{
    /// <summary>
    /// Page names are added to this base address, and Program may replace it at start.
    /// </summary>
    public static string ServerURL = "http://127.0.0.1:8085/";

    public static void SyncMissionStart(MonoBehaviour mb, int energy, int health, float stamina, int status, int level, Action<Codes, string> callback)
    {
        Post(mb, ServerConstants.PageName_Sync, new { IMEI = ServerConstants.IMEI_VALUE, Energy = energy, Health = health, Stamina = stamina, Status = status, Level = level },
            (code, msg, json) => callback(code, msg));
    }

    public static void BuyRefill(MonoBehaviour mb, int refillType, Action<Codes, string, int> callback)
    {
        Post(mb, ServerConstants.PageName_Refill, new { IMEI = ServerConstants.IMEI_VALUE, RefillType = refillType },
            (code, msg, json) => callback(code, msg, (int?)json?["RefillType"] ?? 0));
    }

    public static void LoadLeaderboard(MonoBehaviour mb, int type, Action<Codes, string, LeaderBoard, List<LeaderBoardNewsBo>> callback)
    {
        Post(mb, ServerConstants.PageName_Leaderboard, new { IMEI = ServerConstants.IMEI_VALUE, Type = type, KillPoints = Constants.CachedServerData_GangBO.killPoints },
            (code, msg, json) => callback(code, msg, json?[ServerConstants.keyLeaderBoard]?.ToObject<LeaderBoard>(),
                json?[ServerConstants.KeyLeaderBoardNews]?.ToObject<List<LeaderBoardNewsBo>>()));
    }

    public static void VerifyInappPurchase(MonoBehaviour mb, string purchaseData, string signature, Action<Codes, string, string> callback)
    {
        Post(mb, ServerConstants.PageName_InappGoldPurchase, new { IMEI = ServerConstants.IMEI_VALUE, PurchaseData = purchaseData, Signature = signature },
            (code, msg, json) => callback(code, msg, (string)json?[ServerConstants.KeyInAppPurchase]));
    }

    public static void SendItemUpgrades(MonoBehaviour mb, List<object> upgrades, Action<Codes, string> callback)
    {
        Post(mb, ServerConstants.PageName_ItemUpgrades, new { IMEI = ServerConstants.IMEI_VALUE, Upgrades = upgrades },
            (code, msg, json) => callback(code, msg));
    }

    public static void PrintMessageInLog(string message)
    {
        Debug.Log(message);
    }

    private static void Post(MonoBehaviour mb, string page, object request, Action<Codes, string, JObject> callback)
    {
        // The coroutine runs on mb, so mb's object must be active for the request to start.
        mb.StartCoroutine(Send());

        IEnumerator Send()
        {
            WWWForm form = new WWWForm();
            form.AddField("data", ServerConstants.GetJSONFromObject(request));
            WWW www = new WWW(ServerURL + page, form);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                // A transport error gives NoResponce, the no-internet message and null JSON.
                callback(Codes.NoResponce, ServerConstants.Responce_NoInternetError, null);
                yield break;
            }
            JObject json = null;
            Codes code = Codes.NoResponce;
            try
            {
                json = ServerConstants.GetValueFromJSON<JObject>(ServerConstants.GetDecryptedText(www.text));
                code = (Codes)(int)json[ServerConstants.keyResponseStatus];
            }
            catch (Exception)
            {
                // Any failure to decrypt, parse or read the status leaves the code as NoResponce
                // and the JSON as null.
                json = null;
            }
            // Only Success gets the success message; any other code, server errors included, gets
            // the exception text, while the parsed JSON is still passed on.
            callback(code, code == Codes.Success ? ServerConstants.responseStatusSuccess : ServerConstants.Responce_ExceptionString, json);
        }
    }
}
