/*
 * Checks the built-in parameters a fresh CGameParamsManager holds: the level list and the
 * navigation methods that index into it, shops and crystal descriptions looked up by name or
 * effect, the duplicate-name check, and the star thresholds. xUnit builds a new instance for each
 * test, so the reflection edit in one test never reaches another.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ColorGlassesCommon;
using Xunit;

/// <summary>
/// The levels, shops and crystals that CGameParamsManager holds, and the lookups the menus rest on.
/// </summary>
public class GameParamsTests
{
	readonly CGameParamsManager m_Params = new CGameParamsManager();

	List<CLevelParams> Levels
	{
		// ToList builds a new list on every read, so tests can index levels without touching the
		// manager's own list.
		get { return m_Params.LevelParams.ToList(); }
	}

	[Fact]
	public void Levels_AreInPlayOrder_SixteenAnEpisode()
	{
		List<CLevelParams> levels = Levels;
		// 144 levels at sixteen an episode make nine episodes, spread over game types 0, 1 and 2.
		Assert.Equal(144, levels.Count);
		Assert.Equal(new byte[] { 0, 1, 2 }, m_Params.GetPresentGameTypes());

		// Game type 0 at Normal is expected to start at index 16, right after the first episode,
		// and ForEachGameParam should visit exactly indices 16 to 31 in order.
		SMenuType second = new SMenuType(0, EGameDifficulty.Normal);
		Assert.Same(levels[16], m_Params.FindFirstLevel(second));
		List<CLevelParams> episode = new List<CLevelParams>();
		m_Params.ForEachGameParam(second, episode.Add);
		Assert.Equal(levels.GetRange(16, 16), episode);

		// Prev and next stop at both ends of the whole list and answer null rather than wrapping
		// around.
		Assert.Null(m_Params.GetPrevParams(levels[0]));
		Assert.Same(levels[0], m_Params.GetPrevParams(levels[1]));
		Assert.Same(levels[17], m_Params.GetNextParams(levels[16]));
		Assert.Null(m_Params.GetNextParams(levels[143]));
		Assert.Equal(17, m_Params.GetLevelIndex(levels[17]));

		Assert.True(m_Params.IsLastEpisodeLevel(levels[15]));
		Assert.False(m_Params.IsLastEpisodeLevel(levels[14]));
		// Index 143 is the last level overall, yet it does not count as an episode end, while
		// index 15 does.
		Assert.False(m_Params.IsLastEpisodeLevel(levels[143]));

		// Only the very first level is open from the start.
		Assert.Null(levels[0].m_Conditions);
		// Single throws if a level has no condition or more than one.
		Assert.All(levels.Skip(1), l => Assert.Equal(EConditionType.PrevLevelComplete, l.m_Conditions.Single().m_ConditionType));
	}

	[Fact]
	public void ShopsAndCrystals_AreFoundByName()
	{
		Assert.Equal(10, m_Params.GetShopParam("Shop3").Articles.Length);
		// An unknown shop name answers null rather than throwing.
		Assert.Null(m_Params.GetShopParam("Shop10"));
		Assert.Equal("Shop1", Levels[4].GameGoal.m_sParam);
		Assert.Equal(9, Levels.Count(l => l.GameGoal.m_Goal == EGameGoal.Shop && m_Params.GetShopParam(l.GameGoal.m_sParam) != null));

		// A description can be found by crystal name, by the AoT kind it affects, or as text for a
		// ThingReference at a given level.
		Assert.IsType<TopazDescription>(m_Params.GetThingDescription("Cristal_Topaz"));
		Assert.Null(m_Params.GetThingDescription("Cristal_Opal"));
		Assert.Equal("Cristal_Citrine", m_Params.GetThingDescription(EAoT.ProgressiveScoreCount).Name);
		Assert.Equal("Two blue groups in a row add 30 seconds",
			m_Params.GetThingDescription(new ThingReference { Name = "Cristal_Topaz", Level = 3 }));
	}

	[Fact]
	public void CheckNames_FindsTwoLevelsOfOneName()
	{
		Assert.Null(m_Params.CheckNames());

		// The private list is reached through reflection so that the appended twin is seen by
		// CheckNames.
		List<CLevelParams> levels = (List<CLevelParams>)typeof(CGameParamsManager)
			.GetField("m_GameParams", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_Params);
		CLevelParams twin = new CLevelParams(levels[2].GameGoal, levels[2].BasePointCount, levels[2].ColorCount, levels[2].Difficulty, levels[2].GameType);
		twin.MinSiteCount = levels[2].MinSiteCount;
		twin.SetSeeds(31);
		levels.Add(twin);

		// The report is expected to start with the earlier level's text, its name in parentheses
		// and its index in brackets, followed by "==".
		Assert.StartsWith(levels[2] + "(" + levels[2].GetName() + ")[2] == ", m_Params.CheckNames());
	}

	[Fact]
	public void StarCount_FollowsTheThresholds()
	{
		CLevelParams level = Levels[0];
		// Level 0's thresholds trace as 799 giving 0 stars, 800 giving 1, 2500 giving 2, and both
		// 10000 and 99999 giving 3, which is the cap.
		Assert.Equal(new[] { 0, 1, 1, 2, 3, 3 }, new long[] { 799, 800, 2499, 2500, 10000, 99999 }.Select(level.GetStarCount));

		CLevelParams defaults = new CLevelParams();
		// A level built with defaults gives one star even at score 0.
		Assert.Equal(new[] { 1, 2, 3 }, new long[] { 0, 30000, 70000 }.Select(defaults.GetStarCount));
	}
}
