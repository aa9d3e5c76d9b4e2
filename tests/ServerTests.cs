/*
 * Drives the game scene through scripted clicks, console commands and waits, and checks the server
 * side through what Server records: stored saves, level results, the fund log and order requests.
 * The helpers read the signed-in player's stored save and find its level entries by matching core
 * params from the game params, so each check reads the server's copy and not the local one. The
 * first tests cover sign-in by GUID, uploading, restarting and changing the GUID. The later ones
 * feed GameSaver crafted saves through OnNewSaveFromServer and pack answers through
 * OnFullPlayerSaveResponse, which checks the merge and pack-marking rules without a round trip.
 */
using System;
using System.IO;
using System.Linq;
using ColorGlassesCommon;
using UnityEngine;
using Xunit;

/// <summary>
/// The game with its server (issue 7): sign-in by the device GUID, saves and logs that reach the
/// server, progress that comes back, the web shop's orders and the friends' top; then the merge
/// and pack rules of GameSaver that the sync rests on.
/// </summary>
public class ServerTests : SceneTest
{
	static GameSaver Saver
	{
		get { return GameSaver.Instance; }
	}

	/// <summary>
	/// The server's copy of the signed-in player's save.
	/// </summary>
	static CFullPlayerSave Stored
	{
		// Keyed by the player ID the saver holds right now, so after a GUID change it reads the
		// new player's save; StoredLevel and the Diamonds checks dereference it, so they need the
		// player to be signed in.
		get { return Server.GetSave(Saver.GetPlayerID()); }
	}

	static CLevelCoreParams Level(int in_Index)
	{
		// The index is zero-based into the game params' level list in its own order, so Level(0)
		// is the first level and Level(4) is the fifth, the first episode's shop.
		return GameLogicScript.Instance.GetGameParams().LevelParams.ElementAt(in_Index).m_CoreParams;
	}

	static int Diamonds(CFreshedFunds in_Funds)
	{
		CFundI fund = in_Funds.m_Funds.GetFund(CFundI.ParseID(CGameParamsManager.DiamondsFundName));
		// A funds set with no diamonds fund yields 0 rather than failing, so a fresh save reads as
		// zero diamonds.
		return fund != null ? fund.Count : 0;
	}

	static CLevelSave StoredLevel(int in_Index)
	{
		// Returns null when the server has no entry for that level, which the tests use to show
		// that a level was never uploaded.
		return Stored.m_lstLevels.Find(l => l.m_CoreParams == Level(in_Index));
	}

	/// <summary>
	/// Level 5 of the first episode is its first shop; it opens once levels 1 to 4 are complete.
	/// </summary>
	void OpenShop()
	{
		// Levels 1 to 4 are marked complete straight in the saver, without playing them, so the
		// shop's button is unlocked when the episode opens.
		for (int i = 0; i != 4; ++i)
			Saver.SaveLevelComplete(Level(i));
		Do("click 000001GameTypeBtn", "wait 1", "click 00005LevelSelectBtn", "wait 1");
	}

	void ChangeGuid(string in_Guid)
	{
		// The tests below show that closing the options applies the typed GUID: an invalid one
		// changes nothing, and a valid one signs in anew.
		Do("click ButtonOptions", "type GuidEdit " + in_Guid, "click ButtonCloseOptions", "wait 1");
	}

	[Fact]
	public void FirstStart_KeepsANewGuid_SignsIn_GetsAPlayerID_AndUploadsSaves()
	{
		Start();

		string guid = GuidAuthorization.Instance.Guid;
		// A valid GUID must also be kept in PlayerPrefs under "GUID" and used as the social ID,
		// and a player ID other than -1 shows that sign-in succeeded.
		Assert.True(Guid.TryParse(guid, out _));
		Assert.Equal(guid, PlayerPrefs.GetString("GUID"));
		Assert.Equal(guid, SocialBaseScript.GetInstance().GetPlayerSocialId().m_ID);
		Assert.NotEqual(-1, Saver.GetPlayerID());

		// The two-second wait outlasts the sync scheduled after the fund change, so the server's
		// save already holds the 100 diamonds.
		Do("console AddFund Diamonds 100", "wait 2");
		Assert.Equal(100, Diamonds(Stored.m_FreshedFunds));
	}

	[Fact]
	public void WinBuyAndConsoleFunds_ReachTheServer_AndThingsAreMarkedSavedAfterTheAnswer()
	{
		Start();
		long id = Saver.GetPlayerID();

		Do("console AddFund Diamonds 100");
		OpenShop();
		Do("click Cristal_Citrine1", "wait 1", "click ButtonBuy", "wait 1", "click ButtonCloseShop", "wait 1");
		// With the cheat switched on, the first level is won, which the assert below confirms
		// through its GoalAchieved result.
		Do("console SwitchCheat", "click 00001LevelSelectBtn", "wait 1", "tap 20", "wait 2");

		Assert.Contains(Server.LevelResults, r => r.m_PlayerID == id && r.m_LevelIndex == 0 && r.m_Reason == EStopGameReason.GoalAchieved);
		// The fund log keeps each change as a signed diff in order: +100 from the console, then
		// -10 for the crystal, so the stored balance is 100 - 10 = 90.
		Assert.Equal(new[] { 100, -10 }, Server.FundLog.Where(f => f.m_PlayerID == id).Select(f => f.m_Diff));
		Assert.Equal(90, Diamonds(Stored.m_FreshedFunds));
		Assert.True(StoredLevel(0).m_Value.Completed);
		// Once the server answers, the bought crystal has moved from LocalThings to SynchThings;
		// its Guid links it to the server's thing, whose name carries no level suffix.
		ThingSynchronized thing = Assert.Single(Saver.SynchThings);
		Assert.Empty(Saver.LocalThings);
		Assert.Equal("Cristal_Citrine", Assert.Single(Stored.m_Things, t => t.Guid == thing.Guid).Name);
	}

	[Fact]
	public void Restart_KeepsProgressFromPlayerPrefs_AndAnEmptyFolderWithTheSameGuidGetsItFromTheServer()
	{
		Start();
		string guid = GuidAuthorization.Instance.Guid;
		long id = Saver.GetPlayerID();
		Do("console SwitchCheat");
		StartLevel("000001GameTypeBtn", 1);
		Do("tap 20", "wait 0.5", "console AddFund Diamonds 100");

		// Quit before the sync that follows a change by a second: only PlayerPrefs hold the progress.
		Assert.Null(StoredLevel(0));
		Assert.Equal(0, Diamonds(Stored.m_FreshedFunds));
		// Restart keeps the prefs folder, so the diamonds and the completed first level come back
		// without the server.
		Restart();
		Assert.Equal("100", Text("HideInGame/Diamonds"));
		Assert.True(Saver.IsLevelCompleted(Level(0)));

		Engine.ApplicationQuit();
		// Deleting the prefs folder after quitting wipes all local state, including the kept GUID,
		// so the next start shows zero diamonds.
		Directory.Delete(PrefsFolder, true);
		Start();
		Assert.Equal("0", Text("HideInGame/Diamonds"));

		// Typing the old GUID signs in under the same player ID, and the server's save restores
		// the 100 diamonds and the completed level.
		ChangeGuid(guid);
		Assert.Equal(id, Saver.GetPlayerID());
		Assert.Equal("100", Text("HideInGame/Diamonds"));
		Assert.True(Saver.IsLevelCompleted(Level(0)));
	}

	[Fact]
	public void ChangeGuid_RefusesAnInvalidOne_AndAValidOneClearsProgressAndSignsInAnew()
	{
		Start();
		string guid = GuidAuthorization.Instance.Guid;
		long id = Saver.GetPlayerID();
		Saver.SaveLevelComplete(Level(0));
		Saver.SetScore(Level(0), 500);
		Saver.CreateThing(new ThingReference { Name = "Cristal_Topaz", Level = 1 });
		Do("console AddFund Diamonds 100", "click 000001GameTypeBtn", "wait 2");
		Assert.Equal("500", Text("TotalScore"));

		// An unparsable GUID is refused: the kept GUID, the player ID and the diamonds all stay.
		ChangeGuid("not-a-guid");
		Assert.Equal(guid, PlayerPrefs.GetString("GUID"));
		Assert.Equal(id, Saver.GetPlayerID());
		Assert.Equal("100", Text("HideInGame/Diamonds"));

		string other = Guid.NewGuid().ToString();
		// A valid new GUID clears local progress, score and things, then signs in as a new player
		// whose save already exists on the server.
		ChangeGuid(other);
		Assert.Equal(other, PlayerPrefs.GetString("GUID"));
		Assert.Equal("0", Text("HideInGame/Diamonds"));
		Assert.False(Saver.IsLevelCompleted(Level(0)));
		Assert.NotEqual(id, Saver.GetPlayerID());
		Assert.NotNull(Stored);
		Assert.Equal("0", Text("TotalScore"));
		Assert.False(Shown("Cristal_Topaz1"));

		// Switching back to the first GUID brings the Topaz crystal back from the server's save
		// exactly once, not duplicated.
		ChangeGuid(guid);
		Assert.Single(HostCommands.Find("Crystals").transform.Cast<Transform>(), t => t.name == "Cristal_Topaz1");
	}

	[Fact]
	public void SendAllToServer_UploadsEveryLevel_EvenThoseTakenAsSaved()
	{
		Start();
		CLevelValue value = new CLevelValue(700, true);
		// A level taken from a server save counts as saved, so the normal sync leaves the server's
		// copy without it; SendAllToServer uploads every level whatever its mark.
		Saver.OnNewSaveFromServer(new CFullPlayerSave { m_PlayerID = Saver.GetPlayerID(), m_lstLevels = { new CLevelSave(Level(1), value) } });
		Assert.Null(StoredLevel(1));

		Do("console SendAllToServer", "wait 0.5");
		Assert.Equal(value, StoredLevel(1).m_Value);
	}

	[Fact]
	public void WebPlatform_AsksThePacks_BuyingCallsThePage_AndAnUnpaidOrderAddsNoDiamonds()
	{
		Start(RuntimePlatform.WindowsWebPlayer);
		// The platform ID set here is the one that the order request must carry below.
		Do("send WebPayment SetPlatformID vk");
		OpenShop();
		Do("click ButtonDiamonds", "wait 1");
		Assert.Equal("100", Text("Shop/Grid/Diamonds100/LabelGemLevel"));

		Do("click Diamonds100", "wait 1", "click ButtonBuy", "wait 1");
		// On the web, buying a diamonds pack calls the page's payment function with the article
		// and its details instead of charging diamonds.
		Assert.Contains("Log: Application.ExternalCall: SendRequestToPayment(Diamonds100, Diamonds 100, 100 diamonds, 10)", Log);

		// A successful order only makes the game ask the server about it; the answer comes without
		// error yet adds no diamonds, so diamonds are given only for a paid order.
		Do("send WebPayment OnOrderSucess order-7", "wait 1");
		Assert.Contains(Server.OrderRequests, o => o.OrderID == "order-7" && o.PlatformID == "vk" && o.PlayerID == Saver.GetPlayerID());
		Assert.Contains("ReceiveOrderInfo: isError False", Do("console SwitchCheat"));
		Assert.Equal("0", Text("HideInGame/Diamonds"));
	}

	[Fact]
	public void ServerSave_OwnLevelsAndThingsOnlyThereAreTakenAsSaved_AndNotSentBack()
	{
		Start();
		CLevelValue value = new CLevelValue(500, true);
		ThingSynchronized thing = new ThingSynchronized { Guid = Guid.NewGuid(), Reference = new ThingReference { Name = "Cristal_Ruby", Level = 1 } };
		// Levels and things found only in the server's save are taken in and marked saved, so the
		// sync triggered by the fund change uploads the 5 diamonds but neither the level nor the
		// thing.
		Saver.OnNewSaveFromServer(new CFullPlayerSave { m_PlayerID = Saver.GetPlayerID(), m_lstLevels = { new CLevelSave(Level(2), value) }, m_Things = { thing.ToThing() } });

		Assert.Equal(value, Saver.GetPlayerLevelValue(Level(2)));
		Assert.Equal(thing.Guid, Assert.Single(Saver.SynchThings).Guid);

		Do("console AddFund Diamonds 5", "wait 2");
		Assert.Equal(5, Diamonds(Stored.m_FreshedFunds));
		Assert.Null(StoredLevel(2));
		Assert.Empty(Stored.m_Things);
	}

	[Fact]
	public void ServerSave_ABetterLocalValueIsSentAtOnce()
	{
		Start();
		Saver.SaveLevelComplete(Level(2));
		Saver.SetScore(Level(2), 900);

		// The local value (900, completed) beats the server's (300), so the local one is kept and
		// sent at once; the 0.1 s wait is shorter than the scheduled sync's delay.
		Saver.OnNewSaveFromServer(new CFullPlayerSave { m_PlayerID = Saver.GetPlayerID(), m_lstLevels = { new CLevelSave(Level(2), new CLevelValue(300, true)) } });
		Do("wait 0.1");

		Assert.Equal(new CLevelValue(900, true), Saver.GetPlayerLevelValue(Level(2)));
		Assert.Equal(new CLevelValue(900, true), StoredLevel(2).m_Value);
	}

	[Fact]
	public void ServerSave_OfAnotherPlayer_AsksAndMergesNothing()
	{
		Start();
		long id = Saver.GetPlayerID();
		CFreshedFunds funds = new CFreshedFunds();
		funds.Change(new CFundsI(CGameParamsManager.DiamondsFundName, 500), true);

		// A save carrying another player's ID (ours + 1000) is not merged: the modal asks for a
		// decision, and the ID, the level and the diamonds stay as they were.
		Saver.OnNewSaveFromServer(new CFullPlayerSave { m_PlayerID = id + 1000, m_FreshedFunds = funds, m_lstLevels = { new CLevelSave(Level(0), new CLevelValue(800, true)) } });
		Do("wait 0.5");

		Assert.Equal("Need merge decision", Text("Modal/Text"));
		Assert.Equal(id, Saver.GetPlayerID());
		Assert.False(Saver.IsLevelCompleted(Level(0)));
		Assert.Equal("0", Text("HideInGame/Diamonds"));
	}

	[Fact]
	public void PackAnswer_FailedMarksToSendAgain_AndTheNextDeliveredPackMarksSaved()
	{
		Start();
		// CreateThing returns the thing as ThingSynchronized here; its PackNumber is what ties it
		// to the pack's answer.
		ThingSynchronized thing = (ThingSynchronized)Saver.CreateThing(new ThingReference { Name = "Cristal_Citrine", Level = 1 });

		// The pack is posted now; its own answer is seen only at the next frame.
		Saver.CollectLocalValuesAndSendToServerImpl();
		Assert.Equal(ESendToServerState.WasSent, thing.SynchroState);
		// A failed answer for the thing's pack puts it back to NeedSend.
		Saver.OnFullPlayerSaveResponse(thing.PackNumber, false);
		Assert.Equal(ESendToServerState.NeedSend, thing.SynchroState);

		// The sync that CreateThing scheduled a second later sends it again.
		Do("wait 0.5");
		// At 0.5 s the rescheduled sync has not fired yet; by 1.5 s it has, and the answer for the
		// new pack marks the thing DBSaved.
		Assert.Equal(ESendToServerState.NeedSend, thing.SynchroState);
		Do("wait 1");
		Assert.Equal(ESendToServerState.DBSaved, thing.SynchroState);
	}
}
