/*
 * Drives the game scene with host commands (clicks, taps, waits and console lines) as a player
 * would, then reads what the menus, board and saver show. The helpers build a private level and
 * start it through the main menu, lower the minimum group size with an AoT so any tap removes
 * something, and place board objects and tap them. Cell positions and colours are joined into
 * strings so that whole layouts can be compared. Most steps are followed by a wait so that
 * animations and delayed removals finish before the next read. Private handler lists are read
 * through reflection to check that events are neither added twice nor left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ColorGlassesCommon;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus and the play, as a player runs them through the host's commands, and the rules they
/// rest on.
/// </summary>
public class PlayTests : SceneTest
{
	/// <summary>
	/// Object path of the first episode's button, also used as the prefix of its labels and lock
	/// sprite.
	/// </summary>
	const string FirstEpisode = "000001GameTypeBtn";

	GameLogicScript Game
	{
		get { return Scene.GameLogic; }
	}

	GameSaver Saver
	{
		// Fetched through the game on every use, so a test always reaches the saver of the current
		// scene.
		get { return Game.GetScoreSaver(); }
	}

	static List<VoronoiPoligonScript> Cells()
	{
		// Queried again on every call, so a list taken before a tap goes stale once cells are
		// removed.
		return HostCommands.Cells();
	}

	static string Positions()
	{
		// The string is compared as a whole, so two equal boards must also list their cells in the
		// same order.
		return string.Join(";", Cells().Select(c => c.transform.position));
	}

	static string Colors()
	{
		return string.Join(";", Cells().Select(c => c.GetColorIndex()));
	}

	/// <summary>
	/// A level of the test's own, started as its button starts a level: no objects, no time or turn
	/// limit unless given.
	/// </summary>
	void Play(EGameGoal in_Goal, ushort in_MaxTime = 0, byte in_MaxTurn = 0, CGameGoal in_GameGoal = null)
	{
		// Base points 100, four colours, Easy and game type 0; the star scores 100, 1000 and 2000
		// are what the stars panel test reads back, and 100 is the one-star score GetStar goals
		// wait for.
		CLevelParams level = new CLevelParams(in_GameGoal ?? new CGameGoal(in_Goal), 100, 4, EGameDifficulty.Easy, 0);
		level.SetSeeds(5);
		level.MinSiteCount = 3;
		level.MaxTime = in_MaxTime;
		level.MaxTurn = in_MaxTurn;
		level.SetStarScore(100, 1000, 2000);
		Scene.MainMenu.StartNewGame(new MainMenuScript.CMenuStartNewGame(level, 1, "Test"));
		// The half-second wait lets the board finish building before the test reads any cell.
		Do("wait 0.5");
	}

	/// <summary>
	/// Groups of any size can go, so a tap removes the group of the tapped cell.
	/// </summary>
	void AllowSingleCells()
	{
		// Added with no time or turn limit, so it lasts for the whole level, and it wins over the
		// level's own minimum of 3.
		Game.AddAoT(new AoT(EAoT.MinSiteCount, 1), null);
	}

	/// <summary>
	/// Answers how many cells the tap selected.
	/// </summary>
	int TapAndRemove(VoronoiPoligonScript in_Cell)
	{
		Host.TapAt(in_Cell.transform.position);
		// Counted right after the tap, before the one-second wait in which the group is removed;
		// counting after the wait would find nothing selected.
		int selected = Cells().Count(c => c.Selected);
		Do("wait 1");
		return selected;
	}

	/// <summary>
	/// Places a board object as the level does and answers its cell.
	/// </summary>
	VoronoiPoligonScript PlaceObject(string in_Name)
	{
		// The object is parented under its cell, so the cell's script sits on the parent
		// transform.
		return Game.CreateLevelObject(in_Name).transform.parent.GetComponent<VoronoiPoligonScript>();
	}

	static VoronoiPoligonScript CellAt(Vector3 in_Position)
	{
		// Answers null when no cell sits at that exact position, for instance a neighbour that
		// went along with the tapped group.
		return Cells().FirstOrDefault(c => c.transform.position == in_Position);
	}

	/// <summary>
	/// Wins the first level without the cheat: each gem's group goes.
	/// </summary>
	void WinFirstLevel()
	{
		// Tapping object-free cells, capped at 50 taps, until the score reaches 800, which is
		// level 0's one-star threshold, so the win earns exactly one star; then each cell that
		// still holds a gem is tapped, capped at 10 taps.
		Do("click " + FirstEpisode, "wait 1", "click 00001LevelSelectBtn", "wait 0.5");
		AllowSingleCells();
		for (int i = 0; i != 50 && Game.GetScore() < 800; ++i)
			TapAndRemove(Cells().First(c => c.transform.childCount == 0));
		VoronoiPoligonScript gem;
		for (int i = 0; i != 10 && (gem = Cells().FirstOrDefault(c => c.transform.childCount > 0)) != null; ++i)
			TapAndRemove(gem);
	}

	[Fact]
	public void Boot_ShowsTheEpisodesWithTheirNamesStarsAndLocks()
	{
		Start();

		Assert.Equal("Meadow: easy", Text(FirstEpisode + "/LabelGameTypeName"));
		Assert.Equal("0/42", Text(FirstEpisode + "/LabelGameCompleteCount"));
		Assert.False(Shown(FirstEpisode + "/SpriteLock"));
		// Only the first episode is open on a fresh save.
		Assert.True(Shown("000002GameTypeBtn/SpriteLock"));
		Assert.Equal("0", Text("TotalScore"));
	}

	[Fact]
	public void ChooseEpisode_OpensItsLevels_OrSaysWhyItIsLocked_AndOffersTheNearestOpenOne()
	{
		Start();

		Do("click 000002GameTypeBtn");
		// A locked episode names its unmet condition in the modal, and the option button then
		// opens the first episode.
		Assert.Equal("Complete the previous episode first", Text("Modal/Text"));
		Do("click ButtonOption", "wait 1");

		Assert.Equal("Meadow: easy", Text("SelectLevel/HeaderLabel"));
		// Level buttons are named through NumToStringForGrid, and all sixteen of the episode are
		// shown.
		Assert.Equal(16, Enumerable.Range(1, 16).Count(i => Shown(NGUISupport.NumToStringForGrid((uint)i) + "LevelSelectBtn")));
		Assert.False(Shown("00001LevelSelectBtn/SpriteLock"));
		Assert.True(Shown("00002LevelSelectBtn/SpriteLock"));
	}

	[Fact]
	public void ChooseLevel_StartsIt_OrNamesTheUnmetCondition()
	{
		Start();
		Do("click " + FirstEpisode, "wait 1", "click 00002LevelSelectBtn");
		Assert.Equal("Complete the previous level first", Text("Modal/Text"));

		// Cancel must close the modal before the first level's button can be clicked.
		Do("click ButtonCancel", "click 00001LevelSelectBtn", "wait 0.5");
		Assert.True(Shown("GameInterface"));
		Assert.Equal("1", Text("LevelName/LabelNumber"));
	}

	[Fact]
	public void StartLevel_BuildsTheSeededBoardWithItsObjects_AndShowsTheCounters()
	{
		Start();
		StartLevel(FirstEpisode, 1);
		// Positions and colours are captured so that the same level, entered again, can be checked
		// to build the same seeded board.
		string layout = Positions() + Colors();

		Assert.InRange(Cells().Count, 90, 100);
		Assert.Equal(3, Cells().Count(c => c.transform.Cast<Transform>().Any(o => o.name == "ObjectGemGreenFX")));
		// The seed label reads 11 for this level.
		Assert.Equal("11", Text("GameInterface/Seed"));
		Assert.Equal("0", Text("GameInterface/Turn"));
		Assert.Equal("0", Text("GameInterface/Score"));
		Assert.Equal("0", Text("GameInterface/HiScore"));
		Assert.Equal("Collect the gems: 3 left", Text("GameInterface/Hint"));

		// The board is left through pause and the menu, and the same button is used to start the
		// level again.
		Do("click ButtonPause", "click ButtonToMenu", "click 00001LevelSelectBtn", "wait 0.5");
		Assert.Equal(layout, Positions() + Colors());
	}

	[Fact]
	public void PlayAMove_SelectsTheGroup_ThenRemovesAndScoresIt_OrSaysTooFew()
	{
		Start();
		StartLevel(FirstEpisode, 1);
		int before = Cells().Count;

		Do("tap 1");
		int selected = Cells().Count(c => c.Selected);
		Assert.True(selected >= 3);
		// Before removal, the popup shows 25 points for each selected cell; the same sum then
		// becomes the score, and the turn counter goes up by one.
		Assert.Equal((25 * selected).ToString(), Text("MsgSelect(Clone)/Label"));
		Do("wait 1");

		Assert.Equal(before - selected, Cells().Count);
		Assert.Equal((25 * selected).ToString(), Text("GameInterface/Score"));
		Assert.Equal("1", Text("GameInterface/Turn"));

		// With a minimum of 100, no group qualifies: the tap shows an error and leaves nothing
		// selected.
		Game.AddAoT(new AoT(EAoT.MinSiteCount, 100), null);
		Do("tap 1");
		Assert.Equal("Too few: at least 100 cells", Text("MsgError(Clone)/Label"));
		Assert.Equal(0, Cells().Count(c => c.Selected));
	}

	[Fact]
	public void Hint_SelectsAGroup_OrEndsTheGameWhenNoneIsLeft()
	{
		Start();
		StartLevel(FirstEpisode, 1);

		Do("click ButtonHint");
		// Hint selects a group at least as large as the minimum of 3.
		Assert.True(Cells().Count(c => c.Selected) >= 3);

		Do("tap 1", "wait 1");
		Game.AddAoT(new AoT(EAoT.MinSiteCount, 100), null);
		// Once no group can reach the minimum, Hint ends the game instead of selecting.
		Do("click ButtonHint", "wait 0.5");
		Assert.Equal("No moves left", Text("LosePanel/LabelResult"));
	}

	[Fact]
	public void BoardObjects_ChangeTheBoard()
	{
		Start();
		Play(EGameGoal.FullClear);
		AllowSingleCells();

		int count = Cells().Count;
		int removed = TapAndRemove(PlaceObject("ObjectTesselateFX"));
		// Tesselate splits the neighbours, so more cells remain than the count minus the removed
		// group.
		Assert.True(Cells().Count > count - removed, "the neighbours are split");

		count = Cells().Count;
		removed = TapAndRemove(PlaceObject("ObjectExplodeFX"));
		// Explode takes exactly four more cells beyond the tapped group.
		Assert.Equal(count - removed - 4, Cells().Count);

		VoronoiPoligonScript copier = PlaceObject("ObjectCopyColorFX");
		int color = copier.GetColorIndex();
		List<Vector3> neighbours = new List<Vector3>();
		// Neighbour positions are recorded before the tap, because the neighbour cells themselves
		// may change; neighbours gone after the tap are skipped by the null filter.
		copier.Site.ForEachNeighbour(n => neighbours.Add(n.GetData().m_AreaScript.transform.position));
		TapAndRemove(copier);
		Assert.All(neighbours.Select(CellAt).Where(c => c != null), c => Assert.Equal(color, c.GetColorIndex()));

		// Keyed by position, so the check relies on recolouring leaving every remaining cell where
		// it was; a moved cell would make the lookup throw.
		Dictionary<Vector3, int> colors = Cells().ToDictionary(c => c.transform.position, c => c.GetColorIndex());
		TapAndRemove(PlaceObject("ObjectRecolorFX"));
		Assert.True(Cells().Count(c => colors[c.transform.position] != c.GetColorIndex()) > Cells().Count / 2, "the colours are drawn again");

		string positions = Positions();
		TapAndRemove(PlaceObject("ObjectRebuildFX"));
		Assert.NotEqual(positions, Positions());

		PlaceObject("ObjectGemRedFX");
		PlaceObject("ObjectGemBlueFX");
		// A CollectGems AoT of 5 collects the placed gems, so after a short wait no cell holds any
		// object.
		Game.AddAoT(new AoT(EAoT.CollectGems, 5), null);
		Do("wait 0.1");
		Assert.Equal(0, Cells().Sum(c => c.transform.childCount));
	}


	[Fact]
	public void BoardObjects_ChangeTheRules()
	{
		Start();
		Play(EGameGoal.FullClear, 300, 50);
		AllowSingleCells();
		// With a turn limit, the label counts the turns left, so it starts at 50.
		Assert.Equal("50", Text("GameInterface/Turn"));

		TapAndRemove(PlaceObject("ObjectAddTurnsFX"));
		Assert.Equal("52", Text("GameInterface/Turn"));

		TapAndRemove(PlaceObject("ObjectAddTimeFX"));
		float time = Game.GetGameTime();
		// AddTime gives ten seconds, so the label shows 310 minus the elapsed time, rounded to
		// whole seconds; StealTime then takes them back to 300.
		Assert.Equal((310 - time).ToString("F0"), Text("GameInterface/Time"));
		TapAndRemove(PlaceObject("ObjectStealTimeFX"));
		Assert.Equal((300 - Game.GetGameTime()).ToString("F0"), Text("GameInterface/Time"));

		TapAndRemove(PlaceObject("ObjectMultScoreFX"));
		long score = Game.GetScore();
		int removed = TapAndRemove(Cells()[0]);
		// MultScore doubles the next removal: 25 points a cell, times two.
		Assert.Equal(score + 2 * 25 * removed, Game.GetScore());

		// The next level starts without this one's bonus turns and seconds.
		Play(EGameGoal.FullClear, 20, 5);
		// Both labels show the new level's limits, so no bonus turns or seconds carry over.
		Assert.Equal("5", Text("GameInterface/Turn"));
		Assert.Equal("20", Text("GameInterface/Time"));
	}

	[Fact]
	public void Crystals_ARunOfPushesInOneColourFiresTheOwnedCrystals()
	{
		Start();
		Saver.CreateThing(new ThingReference { Name = "Cristal_Topaz", Level = 1 });
		Play(EGameGoal.FullClear, 300);
		AllowSingleCells();
		// Colour index 2 is taken as blue here, matching the Topaz's text about blue groups.
		const int blue = 2;

		int removed = TapAndRemove(Cells().First(c => c.GetColorIndex() == blue));
		removed += TapAndRemove(Cells().First(c => c.GetColorIndex() == blue));

		// Two blue removals in a row with a level 1 Topaz add 10 points and 10 seconds, seen as
		// 310 minus elapsed time.
		Assert.Equal(25 * removed + 10, Game.GetScore());
		Assert.Equal((310 - Game.GetGameTime()).ToString("F0"), Text("GameInterface/Time"));
	}

	[Fact]
	public void Crystals_AnAutoDeleteWaitsForTheCrystalsExplosion_AndTheBoardFollowsTheScore()
	{
		Start();
		Saver.CreateThing(new ThingReference { Name = "Cristal_Ruby", Level = 1 });
		Play(EGameGoal.FullClear, 300);
		AllowSingleCells();
		// Colour index 3 is taken as the Ruby's yellow.
		const int yellow = 3;
		TapAndRemove(Cells().First(c => c.GetColorIndex() == yellow));
		int count = Cells().Count;
		long score = Game.GetScore();

		// The second yellow push fires the Ruby 0.4 s later, when the next tap's auto-delete falls.
		Vector3 second = Cells().First(c => c.GetColorIndex() == yellow).transform.position;
		Host.TapAt(second);
		Host.TapAt(second);
		// The same spot is tapped twice and then a cell of another colour, so the Ruby's delayed
		// explosion and the next auto-delete overlap; the score check below shows each removed
		// cell counted once.
		Host.TapAt(Cells().Last(c => c.GetColorIndex() != yellow).transform.position);
		Do("wait 3");

		// 25 points a removed cell and 10 for the Ruby, whose own cell scores nothing.
		Assert.Equal(score + 10 + 25 * (count - 1 - Cells().Count), Game.GetScore());
	}

	[Fact]
	public void ClockAndTurnLimit_CountDown_SoundTheGong_AndStopTheGame()
	{
		Start();
		Play(EGameGoal.FullClear, 20);
		// A time limit turns the label into a countdown.
		Assert.Equal("Time left", Text("GameInterface/TimeLabel"));
		Do("wait 8");
		Assert.False(Shown("LowTimeGong"));
		Do("wait 4");
		// Counting Play's half-second wait, the gong appears somewhere between about 8.5 and 12.5
		// seconds into the 20-second level, and it is hidden again once the game stops.
		Assert.True(Shown("LowTimeGong"));
		Do("wait 9");
		Assert.Equal("Time is up", Text("LosePanel/LabelResult"));
		Assert.False(Shown("LowTimeGong"));
		// Clicking the lose panel goes back to level select.
		Do("click LosePanel", "wait 0.5");
		Assert.True(Shown("SelectLevel"));

		Play(EGameGoal.FullClear, 0, 2);
		AllowSingleCells();
		Assert.Equal("Turns left", Text("GameInterface/TurnLabel"));
		TapAndRemove(Cells()[0]);
		TapAndRemove(Cells()[0]);
		// Both turns are spent, but the stop for expired turns has not fallen yet.
		Assert.Equal("0", Text("GameInterface/Turn"));
		// A restart before the turns-expired stop falls plays on.
		Do("click ButtonPause", "click ButtonRestart", "wait 3");
		Assert.True(Game.IsGameActive());
		// The minimum is lowered again before the next taps, so they still remove single cells
		// after the restart.
		AllowSingleCells();
		TapAndRemove(Cells()[0]);
		TapAndRemove(Cells()[0]);
		Do("wait 2");
		// The two-second wait lets the delayed stop fall, and this time it ends the game.
		Assert.Equal("No turns left", Text("LosePanel/LabelResult"));
	}

	[Fact]
	public void EndOfLevel_WinsStarsDiamondsAndTheNextLevel_OnceForEachWin()
	{
		Start();
		WinFirstLevel();
		long score = Game.GetScore();
		Assert.Equal("Goal achieved!", Text("WinPanel/LabelResult"));
		Assert.Equal("Collect the gems: 0 left", Text("GameInterface/Hint"));

		Do("click WinPanel", "wait 0.5");
		Assert.True(Shown("StarsPanel"));
		Do("wait 3");
		// The three-second wait lets the stars panel finish counting up to the score.
		Assert.Equal(score.ToString(), Text("StarsPanel/LabelLevelScore"));
		CLevelParams first = Game.GetGameParams().LevelParams.First();
		Assert.Equal(score, Saver.GetScore(first.m_CoreParams));
		Assert.True(Saver.IsLevelCompleted(first.m_CoreParams));
		// Ten diamonds per star; with one star that makes 10.
		Assert.Equal(first.GetStarCount(score) * 10, Saver.GetFundCount(CFundI.ParseID("Diamonds")));
		Assert.Equal(1, first.GetStarCount(score));

		Do("click StarsPanel", "wait 1");
		Assert.True(Shown("SelectLevel"));
		// Winning level 1 opens level 2.
		Assert.False(Shown("00002LevelSelectBtn/SpriteLock"));

		// A second win: the saved best score stays on the label; closing the stars panel runs its
		// handler once.
		WinFirstLevel();
		// The label still shows the first win's score, the saved best read when the level started.
		Assert.Equal(score.ToString(), Text("GameInterface/HiScore"));
		Do("click WinPanel", "wait 3");
		FieldInfo handlers = typeof(BaseUIPanel).GetField("OnDisableEvent", BindingFlags.Instance | BindingFlags.NonPublic);
		// Exactly one handler after two wins shows the stars panel does not add its disable
		// handler again each time it opens.
		Assert.Single(((Delegate)handlers.GetValue(StarsPanel.Instance)).GetInvocationList());
	}

	[Fact]
	public void EndOfLevel_TheLevelsResultPicksTheWinOrLosePanel_AndTheStarsPanelShowsItsThresholds()
	{
		Start();
		Play(EGameGoal.GetStar, 20);
		AllowSingleCells();
		// Play's one-star score is 100, so a GetStar level that times out after reaching it ends
		// on the win panel.
		while (Game.GetScore() < 100)
			TapAndRemove(Cells()[0]);
		Do("wait 20");
		Assert.Equal("Time is up", Text("WinPanel/LabelResult"));
		Do("click WinPanel", "wait 4");
		Assert.Equal(Game.GetScore().ToString(), Text("StarsPanel/LabelLevelScore"));
		// The progress bars show the three scores given to SetStarScore.
		Assert.Equal(new[] { "100", "1000", "2000" }, new[] { 1, 2, 3 }.Select(i => Text("StarsPanel/ProgressBar" + i + "/LabelScore")));

		Do("click StarsPanel", "wait 1");
		Play(EGameGoal.CollectObjects, 0, 0, new CGameGoal(EGameGoal.CollectObjects, "ObjectGemGreenFX:3"));
		// With the cheat on, one tap clears the field, and under a collect goal that is not yet
		// met this ends on the lose panel.
		Do("console SwitchCheat", "tap 1", "wait 2");
		Assert.Equal("The field is cleared!", Text("LosePanel/LabelResult"));
	}

	[Fact]
	public void ResultPanel_ShowsTheOtherEnds_WithItsButton()
	{
		Start();
		StartLevel(FirstEpisode, 1);
		Do("tap 1", "wait 1");
		// A restart stop shows the result menu with the turn count reached.
		Game.StopGame(EStopGameReason.Restart);
		Do("wait 0.5");

		Assert.Equal("Paused", Text("ResultMenu/LabelResult"));
		Assert.Equal("1", Text("ResultMenu/LabelTurn"));
		Do("click ButtonResultContinue", "wait 0.5");
		Assert.True(Game.IsGameActive());
		// Continue starts the level over, so the turn counter is back at 0.
		Assert.Equal("0", Text("GameInterface/Turn"));

		// Level 4, a score goal, is won when it stops: the button starts level 5, the shop.
		foreach (CLevelParams level in Game.GetGameParams().LevelParams.Take(3))
			Saver.SaveLevelComplete(level.m_CoreParams);
		Do("click ButtonPause", "click ButtonToMenu", "wait 0.5", "click 00004LevelSelectBtn", "wait 0.5");
		AllowSingleCells();
		// Taps until the score reaches 750, enough for level 4's score goal, before stopping.
		while (Game.GetScore() < 750)
			TapAndRemove(Cells()[0]);
		Game.StopGame(EStopGameReason.Restart);
		Do("wait 0.5");
		Assert.Equal("Next level", Text("ButtonResultContinue/Label"));
		Do("click ButtonResultContinue", "wait 1");
		Assert.True(Shown("Shop"));
	}

	[Fact]
	public void PauseContinueRestartAndBackToTheMenu()
	{
		Start();
		// The scene may leave the low time gong out.
		Scene.MainMenu.m_LowTimeGong = null;
		StartLevel(FirstEpisode, 1);
		string layout = Positions() + Colors();
		Do("tap 1", "wait 1");

		Do("click ButtonPause");
		Assert.Equal("Collect the gems: 3 left", Text("PauseMenu/LabelRuleDescr"));
		float time = Game.GetGameTime();
		Do("wait 2");
		// Game time does not move while paused.
		Assert.Equal(time, Game.GetGameTime());

		Do("click ButtonContinue", "wait 1");
		Assert.True(Game.GetGameTime() > time);

		Do("click ButtonPause", "click ButtonRestart", "wait 0.5");
		// Restart rebuilds the same seeded board and resets turns and score.
		Assert.Equal(layout, Positions() + Colors());
		Assert.Equal("0", Text("GameInterface/Turn"));
		Assert.Equal("0", Text("GameInterface/Score"));

		Do("click ButtonPause", "click ButtonToMenu", "wait 0.5");
		Assert.True(Shown("SelectLevel"));
		Assert.False(Game.IsGameInProcess());
		// Nothing in the run may log an exception, not even with the gong missing.
		Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
	}

	[Fact]
	public void CrystalGrid_ShowsTheOwnedCrystals_AndDescribesThem()
	{
		Start();
		Saver.CreateThing(new ThingReference { Name = "Cristal_Topaz", Level = 1 });
		Do("wait 0.5");
		// The waits give the crystal grid time to refresh after the saver changes.
		Assert.Equal("Topaz", Text("Cristal_Topaz1/DescrLabel"));

		Saver.CreateThing(new ThingReference { Name = "Cristal_Topaz", Level = 2 });
		Do("wait 0.5");
		// Only the highest level of a crystal is shown: the level 1 tile goes once level 2 is
		// owned.
		Assert.False(Shown("Cristal_Topaz1"));
		Assert.Equal("2", Text("Cristal_Topaz2/LevelCountLabel"));

		Do("click Cristal_Topaz2");
		Assert.Equal("Two blue groups in a row add 20 seconds", Text("MsgDescr(Clone)/Label"));
	}

	[Fact]
	public void Console_RunsItsCommands()
	{
		Start();
		Assert.Contains("TimeScale", Do("console ?"));

		Do("console TimeScale 2");
		Assert.Equal(2f, Time.timeScale);
		// Time.timeScale is static, so it is set back to 1 to keep the test's later waits running
		// at normal speed.
		Do("console TimeScale 1");

		Assert.Contains("FundsChanged: [Diamonds:100]", Do("console AddFund Diamonds 100"));
		Assert.Equal("100", Text("HideInGame/Diamonds"));
		// A counter that goes with its screen is no longer told of changes.
		FieldInfo handlers = typeof(GameSaver).GetField("OnFundsChanged", BindingFlags.Instance | BindingFlags.NonPublic);
		int count = ((Delegate)handlers.GetValue(Saver)).GetInvocationList().Length;
		// The copy needs a short wait before it subscribes; destroying it must bring the handler
		// count back to what it was.
		GameObject counter = (GameObject)UnityEngine.Object.Instantiate(HostCommands.Find("HideInGame/Diamonds"));
		Do("wait 0.1");
		UnityEngine.Object.Destroy(counter);
		Do("wait 0.1");
		Assert.Equal(count, ((Delegate)handlers.GetValue(Saver)).GetInvocationList().Length);
		Assert.Contains("Cheat is True", Do("console SwitchCheat"));

		Do("console DumpHash Easy 0");
		// DumpHash prints one line per level of the chosen episode, sixteen lines that start with
		// a digit.
		Assert.Equal(16, Log.Last().Split('\n').Count(line => line.Length > 2 && char.IsDigit(line[0])));
		Do("console DumpHash Nope 0");
		Assert.Equal("Warning: Wrong GameDifficulty value: Nope", Log.Last());
		// Without arguments, DumpHash answers its usage, which lists the accepted difficulties.
		Assert.Contains("Arguments: GameDifficulty{Simple Easy Normal Hard Horror Last} GameType", Do("console DumpHash"));

		Do("console LocalizationSize");
		Assert.StartsWith("Log: Total keys: ", Log.Last());

		CLevelParams first = Game.GetGameParams().LevelParams.First();
		Saver.SaveLevelComplete(first.m_CoreParams);
		Do("console ClearAllScore");
		// ClearAllScore also clears completed levels and funds.
		Assert.False(Saver.IsLevelCompleted(first.m_CoreParams));
		Assert.Equal(0, Saver.GetFundCount(CFundI.ParseID("Diamonds")));
	}

	[Fact]
	public void Console_TheFirstWordPicksTheHandler_CaseSensitive_TheRestIsItsArgument()
	{
		Start();
		List<string> arguments = new List<string>();
		ConsoleScript.Instance.AddCommandHandler("Echo", arguments.Add);

		// "echo" and "Echoes" do not match "Echo", and the argument comes through with its
		// surrounding spaces trimmed.
		Do("console Echo  one two ", "console echo three", "console Echoes four");
		Assert.Equal(new[] { "one two" }, arguments);
	}

	[Fact]
	public void FpsLabel_AndObjectsHiddenByPlatform()
	{
		Start();
		Do("wait 2");
		// After two seconds the FPS label must read between 20 and 31.
		Assert.InRange(float.Parse(Text("FPS")), 20, 31);
		Assert.True(Shown("ButtonQuit"));

		Start(RuntimePlatform.WindowsWebPlayer);
		// Starting as the web player hides the quit button.
		Assert.False(Shown("ButtonQuit"));
	}

	[Fact]
	public void IsGameComplete_FollowsEachGoal()
	{
		Start();
		Play(EGameGoal.FullClear);
		Assert.False(Game.IsGameComplete());
		Assert.False(Game.IsGameComplete(new CGameGoal(EGameGoal.ClearFromColor, 0)));
		// With the level's four colours, the goal with parameter 5 already counts as met while the
		// goal with 0 does not.
		Assert.True(Game.IsGameComplete(new CGameGoal(EGameGoal.ClearFromColor, 5)));
		// Shop, Undefined and GetStar goals are never complete at the start of play.
		Assert.False(Game.IsGameComplete(new CGameGoal(EGameGoal.Shop, "Shop1")));
		Assert.False(Game.IsGameComplete(new CGameGoal(EGameGoal.Undefined)));
		Assert.False(Game.IsGameComplete(new CGameGoal(EGameGoal.GetStar)));
		AllowSingleCells();
		for (int i = 0; i != 10 && Game.GetScore() < 100; ++i)
			TapAndRemove(Cells()[0]);
		// GetStar becomes complete once the score passes Play's one-star score of 100.
		Assert.True(Game.IsGameComplete(new CGameGoal(EGameGoal.GetStar)));

		Do("console SwitchCheat");
		TapAndRemove(Cells()[0]);
		Assert.Equal("Goal achieved!", Text("WinPanel/LabelResult"));
		Do("console SwitchCheat", "click WinPanel", "wait 3", "click StarsPanel", "wait 1");

		CGameGoal collectColor = new CGameGoal(EGameGoal.CollectColorCells);
		// Colour 1, four cells: colour 0 removals leave the counter alone, colour 1 removals add
		// their cell count, and the game stops once four are counted.
		collectColor.m_iParams = new GalneLor.Pair<int, int>(1, 4);
		Play(EGameGoal.CollectColorCells, 0, 0, collectColor);
		AllowSingleCells();
		int counted = 0;
		for (int i = 0; i != 10 && counted < 4; ++i)
		{
			TapAndRemove(Cells().First(c => c.GetColorIndex() == 0));
			Assert.Equal(counted, Game.GetCounter());
			Assert.True(Game.IsGameInProcess());
			counted += TapAndRemove(Cells().First(c => c.GetColorIndex() == 1));
			Assert.Equal(counted >= 4, !Game.IsGameInProcess());
		}

		CGameGoal chain = new CGameGoal(EGameGoal.Chain);
		// A removal of at least two cells counts as a chain, and two chains win; the loop stops as
		// soon as the game does.
		chain.m_iParams = new GalneLor.Pair<int, int>(2, 2);
		// This closes the previous win before the next level starts.
		Do("click WinPanel", "wait 3", "click StarsPanel", "wait 1");
		Play(EGameGoal.Chain, 0, 0, chain);
		AllowSingleCells();
		int chains = 0;
		for (int i = 0; i != 20 && Game.IsGameInProcess(); ++i)
		{
			int removed = TapAndRemove(Cells()[0]);
			chains += removed >= 2 ? 1 : 0;
			Assert.Equal(chains, Game.GetCounter());
		}
		Assert.Equal(2, chains);
		Assert.Equal("Goal achieved!", Text("WinPanel/LabelResult"));
	}

	[Fact]
	public void ConditionCheckAll_FollowsTheLevelChain()
	{
		Start();
		List<CLevelParams> levels = Game.GetGameParams().LevelParams.ToList();
		List<string> reasons = new List<string>();

		// Level 0 has no conditions, so it is always open.
		Assert.True(Condition.CheckAll(levels[0], Game));
		Assert.False(Condition.CheckAll(levels[1], Game, reasons));
		Assert.Equal(new[] { "Complete the previous level first" }, reasons);

		Saver.SaveLevelComplete(levels[0].m_CoreParams);
		Assert.True(Condition.CheckAll(levels[1], Game));

		// The previous level must be complete and open itself.
		Saver.SaveLevelComplete(levels[2].m_CoreParams);
		// Level 2 is complete but not open itself, since level 1 is not complete, so level 3 stays
		// locked until that second check is turned off.
		Assert.False(Condition.CheckAll(levels[3], Game));
		Game.m_CheckPrevLevelUnlocked = false;
		Assert.True(Condition.CheckAll(levels[3], Game));
		Game.m_CheckPrevLevelUnlocked = true;

		Game.UnlockLevels = true;
		// UnlockLevels opens any level whatever its conditions.
		Assert.True(Condition.CheckAll(levels[10], Game));
	}

	[Fact]
	public void ScoreBonus_GrowsWithTheGroup_UpToTheCitrinesLevel_AndIsMultiplied()
	{
		Start();
		Saver.CreateThing(new ThingReference { Name = "Cristal_Citrine", Level = 3 });
		Play(EGameGoal.FullClear);
		Do("console SwitchCheat");

		Do("tap 0");
		int count = Cells().Count(c => c.Selected);
		// Worked example: 5 cells give 125 points and a bonus of 125 × 90 / 100 = 112 with integer
		// division, shown as "125+112=237".
		int bonus = 25 * count * (50 + 2 * 20) / 100;
		Assert.Equal(string.Format("{0}+{1}={2}", 25 * count, bonus, 25 * count + bonus), Text("MsgSelect(Clone)/Label"));
		Do("wait 1");
		Assert.Equal(25 * count + bonus, Game.GetScore());
	}

	[Fact]
	public void LastingEffects_ExpireByTimeAndByTurns()
	{
		Start();
		Play(EGameGoal.FullClear);
		Game.AddAoT(new AoT(EAoT.MinSiteCount, 2) { m_Time = 1 }, null);
		Game.AddAoT(new AoT(EAoT.MinSiteCount, 1) { m_Turns = 1 }, null);
		// The latest AoT wins while both last, so the minimum is 1.
		Assert.Equal(1, Game.GetMinSiteCount());

		Host.TapAt(Cells()[0].transform.position);
		Do("wait 0.5");
		// The tap spends the one-turn AoT, so the timed value of 2 applies.
		Assert.Equal(2, Game.GetMinSiteCount());
		Do("wait 1");
		// After one more second the timed AoT expires as well, and the level's own 3 returns.
		Assert.Equal(3, Game.GetMinSiteCount());
	}
}
