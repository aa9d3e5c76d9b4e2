/*
 * Plays the shop, lives, rewarded ads, store links and quitting through the scene with scripted
 * clicks and waits, on a chosen runtime platform and ads mode, then checks labels, shown objects,
 * log lines and PlayerPrefs. The helpers build the needed states: won levels saved straight into
 * GameSaver, the shop level opened, lives spent by leaving the first level through the pause menu,
 * and the visible articles read from the shop grid's active children. The platform changes
 * behaviour: a web start lists diamond packs as store links and opens pages through ExternalCall,
 * while a mobile start opens store URLs and asks before quitting. The timing asserts rest on lives
 * regenerating from a timer kept in PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using ColorGlassesCommon;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 8, played through the host's scene: the shop paid in diamonds, lives, rewarded ads, store
/// links, quitting and "ToBuyDiamonds"; then the rules they rest on.
/// </summary>
public class ShopTests : SceneTest
{
	/// <summary>
	/// The PlayerPrefs key that holds the life timer, a DateTime serialized to Base64 and read back
	/// in the regeneration test.
	/// </summary>
	const string m_LifeTimerKey = "4B8D2015F560";
	/// <summary>
	/// The titles that the web diamonds tab shows, in this order, in place of diamond packs.
	/// </summary>
	static readonly string[] m_StoreLinks = { "Google Play", "Windows Phone Store" };

	/// <summary>
	/// Opens the first episode with its first levels won, as a player who has played them.
	/// </summary>
	void OpenEpisodeWithLevelsWon(int in_Count)
	{
		// Take stops at the end of the list if in_Count is larger; levels are saved complete
		// directly, so none needs to be played.
		foreach (CLevelParams level in Scene.GameLogic.GetGameParams().LevelParams.Take(in_Count))
			GameSaver.Instance.SaveLevelComplete(level.m_CoreParams);
		Do("click 000001GameTypeBtn", "wait 1");
	}

	/// <summary>
	/// The fifth level of the first episode is the shop "Shop1".
	/// </summary>
	void OpenShop1()
	{
		OpenEpisodeWithLevelsWon(4);
		Do("click 00005LevelSelectBtn", "wait 1");
	}

	/// <summary>
	/// Starts the first level and leaves it by the pause menu, each time; the level menu is open.
	/// </summary>
	void LoseLives(int in_Count)
	{
		// Each pass costs one life, because a start costs one and leaving through the menu gives
		// nothing back; five passes from a full five leave zero.
		for (int i = 0; i != in_Count; ++i)
			Do("click 00001LevelSelectBtn", "wait 1", "click ButtonPause", "click ButtonToMenu", "wait 1");
	}

	void OpenEpisodeWithNoLives(RuntimePlatform in_Platform, AdsManager.AdsMode in_Ads = AdsManager.AdsMode.UnityAds)
	{
		Start(in_Platform, in_Ads);
		Do("click 000001GameTypeBtn", "wait 1");
		LoseLives(5);
	}

	void Buy(string in_Article)
	{
		Do("click " + in_Article, "wait 1", "click ButtonBuy", "wait 1");
	}

	static Transform[] Items()
	{
		// Only active children count, so articles hidden as owned, superseded or too high are left
		// out; the order is the grid's child order.
		return HostCommands.Find("Shop/Grid").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
	}

	static string[] Articles()
	{
		return Items().Select(t => t.name).ToArray();
	}

	static string[] ArticleTitles()
	{
		// Reads each article's title label: the store name for a store link, and the gem name
		// without its level for a crystal.
		return Items().Select(t => t.Find("LabelGemTypeName").GetComponent<UILabel>().text).ToArray();
	}

	// The shop

	[Fact]
	public void ShopLevel_OpensTheShopOnItsCrystals_CompletesTheLevel_AndCloseGoesBack()
	{
		Start();
		OpenShop1();

		Assert.Equal(new[] { "Cristal_Citrine1", "Cristal_Ruby1" }, Articles());
		Do("click ButtonCloseShop", "wait 1");
		Assert.False(Shown("Shop"));
		Assert.True(Shown("SelectLevel"));
		Assert.True(Shown("00005LevelSelectBtn/SpriteComplite"));
		Assert.False(Shown("00006LevelSelectBtn/SpriteLock"));
	}

	[Fact]
	public void Tabs_FillWithLivesAndTheStoreLinks_AndBackWithCrystals()
	{
		Start(RuntimePlatform.WindowsWebPlayer);
		OpenShop1();

		// A tab chosen while the last one still fills shows its own articles alone.
		Do("click ButtonLives", "click ButtonCristals", "wait 1");
		Assert.Equal(new[] { "Cristal_Citrine1", "Cristal_Ruby1" }, Articles());
		Do("click ButtonLives", "wait 1");
		// The lives tab lists the refill and the three cap extensions.
		Assert.Equal(new[] { "Life100", "LifeExt1", "LifeExt5", "LifeExt10" }, Articles());
		Do("click ButtonDiamonds", "wait 1");
		Assert.Equal(m_StoreLinks, ArticleTitles());
		Do("click GglPlay1", "wait 1", "click ButtonBuy");
		// On the web, buying a store link opens it in a new window through the page.
		Assert.Contains("Log: Application.ExternalCall: window.open(https://play.google.com/store/apps/details?id=game.full, _blank)", Log);
		Do("click ButtonCristals", "wait 1");
		Assert.Equal(new[] { "Citrine", "Ruby" }, ArticleTitles());
	}

	[Fact]
	public void Buy_WithTheWholeCost_ExpandsTheArticle_TakesTheDiamonds_AndKeepsTheCrystal()
	{
		Start();
		OpenShop1();
		// Citrine level 1 costs exactly 10 here: adding 10 leaves 0 after the buy, and the next
		// test's 9 falls short by 1.
		Do("console AddFund Diamonds 10");

		Do("click Cristal_Citrine1", "wait 1");
		Assert.Equal("Citrine", Text("ItemSelected/LabelGemTypeName"));
		Assert.Equal("Buy", Text("ItemSelected/ButtonBuy/LabelOk"));
		Do("click ButtonBuy", "wait 1");

		Assert.Equal("0", Text("Diamonds"));
		// The bought crystal leaves the list, and after a restart it is still shown in the crystal
		// collection.
		Assert.Equal(new[] { "Cristal_Ruby1" }, Articles());
		Restart();
		Assert.True(Shown("Crystals/Cristal_Citrine1"));
	}

	[Fact]
	public void NotEnoughDiamonds_NamesWhatIsMissing_AndToBuyDiamondsOpensTheDiamondsTab()
	{
		Start(RuntimePlatform.WindowsWebPlayer);
		OpenShop1();
		Do("console AddFund Diamonds 9");

		Buy("Cristal_Citrine1");
		// With 9 diamonds against a cost of 10, the modal names the shortfall, 10 - 9 = 1, and
		// nothing is taken.
		Assert.Equal("Not enough funds. Diamonds: 1", Text("Modal/Text"));
		Assert.Equal("9", Text("Diamonds"));

		// OK here acts as ToBuyDiamonds and switches the shop to the diamonds tab.
		Do("click ButtonOK", "wait 1");
		Assert.Equal(m_StoreLinks, ArticleTitles());
		Do("click ButtonCloseShop", "wait 1");
		Assert.True(Shown("SelectLevel"));
	}

	[Fact]
	public void OwnedCrystal_IsRefused()
	{
		Start();
		OpenShop1();
		Do("console AddFund Diamonds 100");

		// The second Buy hits a crystal that is now owned and is refused, so only one charge of 10
		// leaves the 100, giving 90.
		Do("click Cristal_Citrine1", "wait 1", "click ButtonBuy", "click ButtonBuy", "wait 1");

		Assert.Equal("You already have this", Text("Modal/Text"));
		Assert.Equal("90", Text("Diamonds"));
	}

	[Fact]
	public void BuyingLivesWithSomeLeft_AsksFirst_AndLifeExtRaisesTheCap()
	{
		Start(RuntimePlatform.WindowsWebPlayer);
		OpenShop1();
		Do("console AddFund Diamonds 11", "click ButtonLives", "wait 1");

		// Life100 refills to the cap that LifeExt1 raised by one, so the count reads 6 and the 11
		// diamonds are all spent.
		Buy("LifeExt1");
		Buy("Life100");
		Assert.Equal("You still have lives. Buy anyway?", Text("Modal/Text"));
		Do("click ButtonOK", "wait 1");

		Assert.Equal("6", Text("Lives"));
		Assert.Equal("0", Text("Diamonds"));
	}

	// Lives

	[Fact]
	public void Lives_AStartAndARestartCostOne_AndAWinGivesOneBack()
	{
		Start(RuntimePlatform.Android);
		Do("console SwitchCheat", "click 000001GameTypeBtn", "wait 1");
		Assert.Equal("5", Text("Lives"));

		// The start costs one life (5 to 4) and the restart costs another (4 to 3).
		Do("click 00001LevelSelectBtn", "wait 1", "click ButtonPause", "click ButtonRestart", "wait 1");
		Assert.Equal(3, GameSaver.Instance.LifeCount);
		// Winning gives one life back, 3 to 4.
		Do("tap 512 384", "wait 1", "click WinPanel", "wait 1", "click StarsPanel", "wait 1");
		Assert.Equal("4", Text("Lives"));
	}

	[Fact]
	public void ZeroLives_TheLevelWontStart_AndTheModalOffersAnAdThePaidAppOrTheWait()
	{
		OpenEpisodeWithNoLives(RuntimePlatform.Android);
		// Clearing the log lets the assert below see that this click wrote no "Start Game" line.
		Log.Clear();

		Do("click 00001LevelSelectBtn", "wait 1");

		Assert.DoesNotContain(Log, line => line.Contains("Start Game"));
		Assert.Equal("You have no lives left", Text("Modal/Text"));
		Assert.Equal("Watch an ad", Text("ButtonOK/Label"));
		Assert.Equal("Unlimited lives", Text("ButtonOption/Label"));
		// The wait label counts down to the next life; a life was just lost, so under a
		// five-minute period the minutes read 04.
		Assert.Matches(@"^Wait 04:[0-5]\d$", Text("ButtonCancel/Label"));
	}

	[Fact]
	public void ZeroLivesOnTheWeb_RestoreLivesOpensTheShop_WhereLivesAreBought()
	{
		OpenEpisodeWithNoLives(RuntimePlatform.WindowsWebPlayer);

		Do("click 00001LevelSelectBtn", "wait 1");
		Assert.Equal("You have no lives left", Text("Modal/Text"));
		// On the web, OK opens the shop instead of an ad; 1 diamond buys Life100, which refills to
		// 5 and leaves no modal.
		Do("click ButtonOK", "wait 1", "console AddFund Diamonds 1", "click ButtonLives", "wait 1");
		Buy("Life100");

		Assert.False(Shown("Modal"));
		Assert.Equal("5", Text("Lives"));
		Assert.Equal("0", Text("Diamonds"));
	}

	[Fact]
	public void Lives_RegenerateFromTheTimerInPlayerPrefs_AcrossARestart_KeepingTheTimeWaited()
	{
		OpenEpisodeWithNoLives(RuntimePlatform.Android);
		DateTime firstLost = ObjectSerializator.LoadFromBase64String<DateTime>(PlayerPrefs.GetString(m_LifeTimerKey));
		// The timer holds the UTC time of the first lost life, so it lies within the last minute.
		Assert.InRange((DateTime.UtcNow - firstLost).TotalSeconds, 0, 60);

		// Twelve and a half minutes away: two lives of five minutes each, and half of the third.
		PlayerPrefs.SetString(m_LifeTimerKey, ObjectSerializator.SaveToBase64String(firstLost.AddSeconds(-750)));
		// 750 s is 2 × 300 + 150, so two lives come back after the restart and 150 s of the third
		// are kept.
		Restart(RuntimePlatform.Android);
		Do("wait 6");
		Assert.Equal("2", Text("Lives"));

		Do("click 000001GameTypeBtn", "wait 1");
		LoseLives(2);
		Do("click 00001LevelSelectBtn", "wait 1");
		// With both regained lives lost again, 300 - 150 = 150 s remain, about 2:30, so the
		// minutes read 02.
		Assert.Matches(@"^Wait 02:[0-5]\d$", Text("ButtonCancel/Label"));
	}

	// Rewarded ads

	[Fact]
	public void UnityAds_WatchAnAd_GivesTheLivesBackAfterTheRewardDelay()
	{
		OpenEpisodeWithNoLives(RuntimePlatform.Android);

		// The ad finishes within 4 seconds, but the lives come back only after the reward delay,
		// covered by the next 10 seconds, and then all 5 at once.
		Do("click 00001LevelSelectBtn", "wait 1", "click ButtonOK", "wait 4");
		Assert.Contains("Log: Advertisement.Show: finished", Log);
		Assert.Equal("0", Text("Lives"));

		Do("wait 10");
		Assert.Equal("5", Text("Lives"));
	}

	[Fact]
	public void Appodeal_WatchAnAd_WithNoAdLoaded_SaysItIsUnable()
	{
		OpenEpisodeWithNoLives(RuntimePlatform.Android, AdsManager.AdsMode.Appodeal);

		// In Appodeal mode the game asks the Android plugin whether an ad is loaded; with none
		// loaded it shows a message and gives no lives.
		Do("click 00001LevelSelectBtn", "wait 1", "click ButtonOK", "wait 15");

		Assert.Contains("Log: AndroidJava: com.appodeal.ads.Appodeal.isLoaded()", Log);
		Assert.Equal("Unable to show an ad now", Text("Modal/Text"));
		Assert.Equal("0", Text("Lives"));
	}

	// Store links, quitting, the scripts of the start

	[Theory]
	[InlineData(RuntimePlatform.Android, "https://play.google.com/store/apps/details?id=game.full")]
	[InlineData(RuntimePlatform.IPhonePlayer, "https://itunes.apple.com/app/game-full")]
	public void UnlimitedLives_OpensThePaidAppInTheStoreOfThePlatform(RuntimePlatform in_Platform, string in_Url)
	{
		// ButtonOption in the no-lives modal opens the paid app's page in the store of the
		// platform the test started on.
		OpenEpisodeWithNoLives(in_Platform);

		Do("click 00001LevelSelectBtn", "wait 1", "click ButtonOption");

		Assert.Contains("Log: Application.OpenURL: " + in_Url, Log);
	}

	[Fact]
	public void QuitOnMobile_AsksFirst_ThenQuits()
	{
		Start(RuntimePlatform.Android);

		Do("click ButtonQuit", "wait 1");
		Assert.Equal("Quit the game?", Text("Modal/Text"));
		// Cancel closes the question without quitting; only OK on the second question quits.
		Do("click ButtonCancel", "click ButtonQuit", "click ButtonOK");

		Assert.Contains("Log: Application.Quit", Log);
		Assert.True(Engine.IsQuitRequested);
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void Start_StartsTheAnalyticsSdk_AndThePlatformScriptsWithoutError(RuntimePlatform in_Platform)
	{
		// The lines of the start go to the console: the test's Log begins after it.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Console.Out is redirected only around Start so that the startup lines are captured; the
		// finally block restores it even if Start throws.
		Console.SetOut(output);
		try
		{
			Start(in_Platform);
		}
		finally
		{
			Console.SetOut(console);
		}
		Do("wait 1");

		// Any startup line tagged Exception or Error fails the test, and so does any such line in
		// Log during the extra second.
		Assert.DoesNotContain("[Exception]", output.ToString());
		Assert.DoesNotContain("[Error]", output.ToString());
		Assert.DoesNotContain(Log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}

	// The rules under them

	[Fact]
	public void ShopList_HidesOwnedAndSupersededCrystals_AndThoseMoreThanALevelAboveTheOwned()
	{
		Start();
		// Fourteen won levels open the fifteenth, a shop that starts by listing four crystals.
		OpenEpisodeWithLevelsWon(14);
		Do("click 00015LevelSelectBtn", "wait 1");
		Assert.Equal(new[] { "Cristal_Citrine1", "Cristal_Ruby1", "Cristal_Emerald1", "Cristal_Topaz1" }, Articles());

		// As a save from the server brings them.
		GameSaver.Instance.CreateThing(new ThingReference { Name = "Cristal_Citrine", Level = 2 });
		GameSaver.Instance.CreateThing(new ThingReference { Name = "Cristal_Ruby", Level = 1 });
		// Reopening the crystals tab rebuilds the list: owning Citrine 2 hides Citrine 1, and
		// owning Ruby 1 puts Ruby 2, one level above, in its place.
		Do("click ButtonCristals", "wait 1");

		Assert.Equal(new[] { "Cristal_Ruby2", "Cristal_Emerald1", "Cristal_Topaz1" }, Articles());
	}
}
