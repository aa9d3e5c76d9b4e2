// Stand-in for the game's server: a small HTTP server on loopback that answers the pages the game's
// ServerConnectorScript posts to. Each request is a form whose "Request" field holds the Base64 of
// the serialized request object (ObjectSerializator), and each answer is the Base64 of the answer
// object. It keeps its data in memory while it runs: players by social ID, their saves (merged with
// the shared rules of ColorGlassesCommon), the fund log, the level results and the order requests.
// Billing is not rebuilt: every order answers unpaid, with no fund.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using ColorGlassesCommon;

public class GameServerStandIn : IDisposable
{
	public readonly List<FundChangedLogMessage> FundLog = new List<FundChangedLogMessage>();
	public readonly List<CStatisticLevelResult> LevelResults = new List<CStatisticLevelResult>();
	public readonly List<RequestOrderInfo> OrderRequests = new List<RequestOrderInfo>();

	/// <summary>
	/// The diamond packs on sale, priced in the payment platform's currency.
	/// </summary>
	public readonly ServerArticle[] DiamondPacks =
	{
		new ServerArticle { Id = "Diamonds100", Count = 100, CountFree = 0, Price = 10 },
		new ServerArticle { Id = "Diamonds550", Count = 500, CountFree = 50, Price = 45 },
		new ServerArticle { Id = "Diamonds1200", Count = 1000, CountFree = 200, Price = 80 },
	};

	private readonly HttpListener m_Listener = new HttpListener();
	private readonly Dictionary<string, long> m_PlayerBySocial = new Dictionary<string, long>();
	private readonly Dictionary<long, CFullPlayerSave> m_Saves = new Dictionary<long, CFullPlayerSave>();
	private long m_LastPlayerID;

	public string Address { get; private set; }

	/// <summary>
	/// Listens on 127.0.0.1, on the given port or a free one.
	/// </summary>
	public GameServerStandIn(int in_Port = 0)
	{
		if (in_Port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			in_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Address = "http://127.0.0.1:" + in_Port + "/";
		m_Listener.Prefixes.Add(Address);
		m_Listener.Start();
		new Thread(Listen) { IsBackground = true }.Start();
	}

	public CFullPlayerSave GetSave(long in_PlayerID)
	{
		lock (m_Saves)
		{
			CFullPlayerSave save;
			return m_Saves.TryGetValue(in_PlayerID, out save) ? save : null;
		}
	}

	public void Dispose()
	{
		m_Listener.Close();
	}

	private void Listen()
	{
		while (m_Listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = m_Listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			Answer(context);
		}
	}

	private void Answer(HttpListenerContext in_Context)
	{
		string body;
		using (StreamReader reader = new StreamReader(in_Context.Request.InputStream))
			body = reader.ReadToEnd();
		var form = HttpUtility.ParseQueryString(body);
		string page = in_Context.Request.Url.AbsolutePath.TrimStart('/');

		int status = 200;
		string answer;
		try
		{
			lock (m_Saves)
				answer = Handle(page, form["Request"], form);
		}
		catch (Exception e)
		{
			status = 500;
			answer = e.Message;
		}
		if (answer == null)
		{
			status = 404;
			answer = "Unknown page " + page;
		}

		byte[] data = System.Text.Encoding.UTF8.GetBytes(answer);
		in_Context.Response.StatusCode = status;
		in_Context.Response.ContentLength64 = data.Length;
		in_Context.Response.OutputStream.Write(data, 0, data.Length);
		in_Context.Response.Close();
	}

	private string Handle(string in_Page, string in_Request, System.Collections.Specialized.NameValueCollection in_Form)
	{
		switch (in_Page)
		{
		case "RequestPlayerData.ashx":
			return ObjectSerializator.SaveToBase64String(SignIn(ObjectSerializator.LoadFromBase64String<CRequestDataBySocial>(in_Request)));
		case "SavePlayerData.ashx":
			StoreSave(ObjectSerializator.LoadFromBase64String<CFullPlayerSave>(in_Request));
			return "delivered";
		case "LogFundChange.ashx":
			FundLog.Add(ObjectSerializator.LoadFromBase64String<FundChangedLogMessage>(in_Request));
			return string.Empty;
		case "LevelResult.ashx":
			ObjectSerializator.LoadFromBase64String<CLevelCoreParams>(in_Form["CoreParams"]);
			LevelResults.Add(ObjectSerializator.LoadFromBase64String<CStatisticLevelResult>(in_Form["Result"]));
			return string.Empty;
		case "RequestArticles.ashx":
			ObjectSerializator.LoadFromBase64String<string>(in_Request);
			return ObjectSerializator.SaveToBase64String(DiamondPacks);
		case "RequestOrderInfo.ashx":
			OrderRequests.Add(ObjectSerializator.LoadFromBase64String<RequestOrderInfo>(in_Request));
			return ObjectSerializator.SaveToBase64String(new OrderInfo { Fund = new CFundI(0L, 0), Details = "unpaid" });
		}
		return null;
	}

	/// <summary>
	/// A social ID seen for the first time gets a new player and an empty save.
	/// </summary>
	private CFullPlayerSave SignIn(CRequestDataBySocial in_Request)
	{
		string socialID = in_Request.m_SocialID.GetComplexID();
		long playerID;
		if (!m_PlayerBySocial.TryGetValue(socialID, out playerID))
		{
			playerID = ++m_LastPlayerID;
			m_PlayerBySocial[socialID] = playerID;
			m_Saves[playerID] = new CFullPlayerSave { m_PlayerID = playerID };
		}
		return m_Saves[playerID];
	}

	/// <summary>
	/// Levels keep the better value, funds the fresher copy, and things are added by Guid.
	/// </summary>
	private void StoreSave(CFullPlayerSave in_Save)
	{
		CFullPlayerSave stored;
		if (!m_Saves.TryGetValue(in_Save.m_PlayerID, out stored))
			throw new InvalidOperationException("Unknown player " + in_Save.m_PlayerID);

		stored.m_FreshedFunds.Fresh(in_Save.m_FreshedFunds);
		foreach (CLevelSave level in in_Save.m_lstLevels)
		{
			CLevelSave storedLevel = stored.m_lstLevels.Find(l => l.m_CoreParams == level.m_CoreParams);
			if (storedLevel == null)
				stored.m_lstLevels.Add(new CLevelSave(level));
			else if (level.m_Value.IsImproved(storedLevel.m_Value))
				storedLevel.m_Value = level.m_Value;
		}
		foreach (Thing thing in in_Save.m_Things)
		{
			if (!stored.m_Things.Exists(t => t.Guid == thing.Guid))
				stored.m_Things.Add(new Thing(thing));
		}
	}
}
