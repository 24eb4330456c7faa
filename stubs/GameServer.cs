// Stand-in for the game's web server: answers the client's pages on a loopback HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Code = ServerConstants.ResponceStatusCodes;

/// <summary>
/// Serves the client's pages on an HttpListener: a background thread accepts each request and
/// queues it on the thread pool, where Answer decrypts the form's data field, picks a reply by the
/// URL's last segment and sends back encrypted JSON with a status code. Unknown pages get 404 and
/// any exception gets 400, and kill points are kept per IMEI in a dictionary under a lock.
/// </summary>
public class GameServer : IDisposable
{
	const int MonthlyReward = 100;

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, int> killPoints = new Dictionary<string, int>();

	public GameServer(string url)
	{
		listener.Prefixes.Add(url);
	}

	public void Start()
	{
		listener.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext ctx = listener.GetContext();
					ThreadPool.QueueUserWorkItem(_ => { try { Answer(ctx); } catch (Exception) { ctx.Response.StatusCode = 400; ctx.Response.Close(); } });
				}
			}
			catch (Exception) { } // the listener was stopped
		}) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	public void Dispose() { Stop(); }

	void Answer(HttpListenerContext ctx)
	{
		string form = new StreamReader(ctx.Request.InputStream).ReadToEnd();
		string data = form.Split('&').Select(f => f.Split('=')).First(f => f[0] == "data")[1];
		JObject req = JObject.Parse(ServerConstants.GetDecryptedText(WebUtility.UrlDecode(data)));
		JObject res = new JObject();
		Code code = Code.Success;
		switch (ctx.Request.Url.Segments.Last())
		{
			case ServerConstants.PageName_Sync:
				if ((int)req["Status"] == ServerConstants.SyncMissionStartStatus_DeductEnergy && (float)req["Energy"] < 1) code = Code.NotEnoughEnergy;
				break;
			case ServerConstants.PageName_Refill:
				int type = (int)req["RefillType"];
				if (type == ServerConstants.REFILL_TYPE_HEALTH || type == ServerConstants.REFILL_TYPE_ENERGY) res["RefillType"] = type;
				else code = Code.StoreNoItemFound;
				break;
			case ServerConstants.PageName_Leaderboard:
				int own = (int)req["KillPoints"];
				List<int> all;
				lock (killPoints)
				{
					killPoints[(string)req["IMEI"]] = own;
					all = killPoints.Values.OrderByDescending(k => k).ToList();
				}
				Func<int, int> top = p => all[Math.Max((int)Math.Ceiling(all.Count * p / 100.0) - 1, 0)];
				DateTime now = DateTime.UtcNow;
				DateTime nextMonth = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc).AddMonths(1);
				res[ServerConstants.keyLeaderBoard] = JObject.FromObject(new LeaderBoard
				{
					count = own, Top1Percent = top(1), Top5Percent = top(5), Top20Percent = top(20), Top50Percent = top(50),
					MonthlyRemainingSeconds = (int)(nextMonth - now).TotalSeconds, MonthlyRewardLeaderBoard = MonthlyReward
				});
				res[ServerConstants.KeyLeaderBoardNews] = new JArray();
				break;
			case ServerConstants.PageName_InappGoldPurchase:
				try { res[ServerConstants.KeyInAppPurchase] = (string)JObject.Parse((string)req["PurchaseData"])["productId"] ?? throw new InvalidDataException(); }
				catch (Exception) { code = Code.InAppFailed; }
				break;
			case ServerConstants.PageName_ItemUpgrades:
				break;
			default:
				ctx.Response.StatusCode = 404;
				ctx.Response.Close();
				return;
		}
		res[ServerConstants.keyResponseStatus] = (int)code;
		ctx.Response.ContentType = "text/plain; charset=utf-8";
		ctx.Response.Close(Encoding.UTF8.GetBytes(ServerConstants.GetEncryptedText(res.ToString(Newtonsoft.Json.Formatting.None))), false);
	}
}
