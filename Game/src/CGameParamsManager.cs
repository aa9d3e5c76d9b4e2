/*
 * Builds all of the game's fixed data in the constructor: 144 levels under three GameType values,
 * nine named shops, four life offers and four crystal descriptions. LoadLevels adds each level to
 * one list through CreateNewLevel, so the order of those calls is the play order. Every later
 * lookup walks that list by position: previous and next level, episode ends, the next ready level
 * and index queries. Shop goal strings on levels point to ShopParam names, and crystal names join
 * shop articles, description lookups and localization keys. No member of this class changes these
 * collections after construction, but the level list itself is handed out live.
 */
using System;
using System.Collections.Generic;
using GalneLor;

using ColorGlassesCommon;

/// <summary>
/// Holds every level in play order, plus the crystal descriptions and shop offers. All of it is
/// built once in the constructor, and the level order itself drives the previous/next lookups and
/// the unlock chain.
/// </summary>
public class CGameParamsManager
{
	/// <summary>
	/// The fund name that every shop and life offer in LoadShops charges against.
	/// </summary>
	public static readonly string DiamondsFundName = "Diamonds";

	/// <summary>
	/// Prefab names for the board objects. Goal strings and AddObjects refer to objects by these
	/// exact names, so renaming one means the matching prefab must be renamed too.
	/// </summary>
	const string ObjectGemGreenFXPrefab = "ObjectGemGreenFX";
	/// <summary>
	/// Blue, green and red gems are the only prefabs named inside goal strings. The other prefab
	/// names below reach a board only through AddObjects, and some of them also appear in the
	/// Emerald description's Prefabs array.
	/// </summary>
	const string ObjectGemBlueFXPrefab = "ObjectGemBlueFX";
	const string ObjectGemRedFXPrefab = "ObjectGemRedFX";
	/// <summary>
	/// Ruby's ExplosionEffect is the separate literal "ObjectExplodeFXRelease", so renaming this
	/// constant leaves that effect alone. Explode objects are placed on boards in all three
	/// GameType runs.
	/// </summary>
	const string ObjectExplodeFXPrefab = "ObjectExplodeFX";
	/// <summary>
	/// MultScore objects go on two boards, indices 7 and 8, and this name is also listed in
	/// Emerald's Prefabs.
	/// </summary>
	const string ObjectMultScoreFXPrefab = "ObjectMultScoreFX";
	const string ObjectAddTimeFXPrefab = "ObjectAddTimeFX";
	/// <summary>
	/// StealTime objects go on six boards: indices 8, 24, 40, 69, 70 and 86.
	/// </summary>
	const string ObjectStealTimeFXPrefab = "ObjectStealTimeFX";
	const string ObjectCopyColorFXPrefab = "ObjectCopyColorFX";
	const string ObjectRebuildFXPrefab = "ObjectRebuildFX";
	/// <summary>
	/// Recolor objects go on the boards of indices 27, 76, 93 and 94, and the name is also listed
	/// in Emerald's Prefabs.
	/// </summary>
	const string ObjectRecolorFXPrefab = "ObjectRecolorFX";
	/// <summary>
	/// AddTurns is placed on a single board, index 32, the first turn-limited level. It is also one
	/// of Emerald's Prefabs.
	/// </summary>
	const string ObjectAddTurnsFXPrefab = "ObjectAddTurnsFX";
	/// <summary>
	/// Tesselate first reaches a board at index 33 and is then used on many later levels, most
	/// heavily in GameType 1.
	/// </summary>
	const string ObjectTesselateFXPrefab = "ObjectTesselateFX";

	/// <summary>
	/// Levels in the order they were created. List position is the progression order used by
	/// GetPrevParams, GetNextParams and GetNextReadyGame.
	/// </summary>
	readonly List<CLevelParams> m_GameParams;
	/// <summary>
	/// Each distinct GameType, kept in the order it first appears. Filled by CollectGameType.
	/// </summary>
	readonly List<byte> m_PresentGameTypes = new List<byte>();

	/// <summary>
	/// Nine shops, Shop1 to Shop9, assigned once by LoadShops and searched by Name in GetShopParam.
	/// </summary>
	ShopParam[] m_ShopParams;
	/// <summary>
	/// Four offers set in LoadShops: one Life article and three LifeExt packs.
	/// </summary>
	ShopArticle[] m_LifeArticles;

	/// <summary>
	/// Four crystal descriptions set by LoadThingDescriptions, in the order Citrine, Topaz, Ruby,
	/// Emerald. Both lookup overloads return the first match in that order.
	/// </summary>
	ThingDescription[] m_ThingDescriptions;

	
	/// <summary>
	/// LoadLevels must run before CollectGameType and CheckNames, because both read m_GameParams. A
	/// duplicate level name is only logged; construction still completes.
	/// </summary>
	public CGameParamsManager()
	{
		// m_GameParams is readonly, so it can be assigned only here. It has to exist before
		// LoadLevels, because CreateNewLevel appends to it. m_PresentGameTypes needs no line here,
		// since its field initializer runs before this body.
		m_GameParams = new List<CLevelParams>();	
		
		// After this call the list holds 144 levels in play order, at indices 0 to 143.
		LoadLevels();
		// LoadShops and LoadThingDescriptions read nothing from the level list, so their place
		// relative to LoadLevels does not matter. Until they run, m_ShopParams, m_LifeArticles and
		// m_ThingDescriptions are null.
		LoadShops();

		LoadThingDescriptions();
		
		// With the loaded data this leaves m_PresentGameTypes holding 0, 1 and 2, in that order.
		CollectGameType();
		
		// A null or empty result means every level name is unique.
		string checkRez = CheckNames();
		// A duplicate name produces a non-empty message, and only that message sends control into
		// the error branch.
		if(!string.IsNullOrEmpty(checkRez))
		{
			// The message goes only to the Unity log. The duplicate levels stay in the list, and
			// every positional lookup keeps treating them as separate levels.
			UnityEngine.Debug.LogError("m_GameParams.CheckNames: " + checkRez);
		}
	}

	/// <summary>
	/// Compares every pair of level names, which takes O(n²) time. Returns a message for the first
	/// duplicate pair found, or null when there is none. With zero or one level the outer loop
	/// never runs, so the result is null.
	/// </summary>
	public string CheckNames()
	{
		// The outer index stops one short of the end, because each i is paired only with later j
		// values. With 144 levels, i runs from 0 to 142, and a run with no duplicate compares 144
		// × 143 / 2 = 10,296 pairs.
		for(int i = 0; i < m_GameParams.Count - 1; ++i)
		{
			// Each level's name is read once per outer step and reused for the whole inner scan.
			string name = m_GameParams[i].GetName();
			for(int j = i+1; j < m_GameParams.Count; ++j)
			{
				string other = m_GameParams[j].GetName();
				// String == compares by value and is case-sensitive, so two names that differ only
				// in letter case count as distinct.
				if(name == other)
				{
					// Placeholders 0 to 3 take the levels and their names, and 4 and 5 take their
					// indices, so the message reads like "A(name)[i] == B(name)[j]".
					return string.Format("{0}({1})[{4}] == {2}({3})[{5}]", 
					                     m_GameParams[i], name,
					                     m_GameParams[j], other,
					                     i, j);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Life offers, separate from the level shops. The array is returned as is.
	/// </summary>
	public ShopArticle[] LifeArticles { get{return m_LifeArticles;} }

	/// <summary>
	/// Matches a level's Shop goal name, such as "Shop3", to a ShopParam.Name. Returns default
	/// when no shop has that name.
	/// </summary>
	public ShopParam GetShopParam(string name)
	{
		// Array.Find walks m_ShopParams in array order and stops at the first Name equal to the
		// argument, using case-sensitive string equality. For example, "Shop3" yields the third
		// entry. Because every Name here is set, a null argument matches nothing.
		return Array.Find(m_ShopParams, item => item.Name == name);
	}

	/// <summary>
	/// Looks up a crystal description by exact Name and returns the first match in array order, or
	/// default when none matches. For example, "Cristal_Ruby" gives the RubyDescription, the third
	/// of the four entries.
	/// </summary>
	public ThingDescription GetThingDescription(string name)
	{
		return Array.Find(m_ThingDescriptions, item => item.Name == name);
	}

	/// <summary>
	/// Returns the first description whose AoTs list contains the given type, or default when none
	/// does.
	/// </summary>
	public ThingDescription GetThingDescription(EAoT aot)
	{
		// The outer search walks the descriptions in array order, and the inner Array.Exists tests
		// each AoTs entry's m_Type. The first hit wins, so if two descriptions listed the same
		// type, the earlier one in m_ThingDescriptions would be returned.
		return Array.Find(m_ThingDescriptions, item => Array.Exists(item.AoTs, aotItem => aotItem.m_Type == aot));
	}

	/// <summary>
	/// The localization key is the thing's name plus "_Descr", for example "Cristal_Ruby_Descr".
	/// The description then formats that text for the reference's level.
	/// </summary>
	public string GetThingDescription(ThingReference thingRef)
	{
		// The description object and the localized text are fetched separately but keyed by the
		// same Name. A crystal added to LoadThingDescriptions is therefore described with whatever
		// text the key Name + "_Descr" holds.
		ThingDescription descr = GetThingDescription(thingRef.Name);
		string mainText = Localization.Get(thingRef.Name + "_Descr");
		// Example: a reference with Name "Cristal_Topaz" and Level 3 reads the key
		// "Cristal_Topaz_Descr" and passes that text and 3 to the TopazDescription's
		// FormatDescription.
		return descr.FormatDescription(mainText, thingRef.Level);
	}

	/// <summary>
	/// Creates a level and appends it to m_GameParams, so the call order sets the play order. By
	/// default the level also requires the previous level to be complete. Only the very first level
	/// opts out, which is what makes it playable from the start.
	/// </summary>
	private CLevelParams CreateNewLevel(	EGameGoal in_GameGoal,
	                                     	ushort in_BasePointCount,
	                                     	byte in_ColorCount,
	                                     	EGameDifficulty in_Difficulty,
	                                     	byte in_GameType,
											bool in_bSetPrevCompleteCondition = true)
	{
		// This overload takes the bare goal enum. LoadLevels uses it only for the eleven FullClear
		// levels, which carry no target string or number.
		CLevelParams p =new CLevelParams(	in_GameGoal,
		                                 	in_BasePointCount,
		                                 	in_ColorCount,
		                                 	in_Difficulty, 
		                                 	in_GameType);
		// The flag defaults to true, so a caller must opt out explicitly. LoadLevels passes false
		// only for the first level, at index 0.
		if(in_bSetPrevCompleteCondition)
		{
			p.AddCondition(Condition.PrevLevelComplete());
		}
		// Only this append puts a level into m_GameParams, so the order of Add calls here sets the
		// index that every positional lookup later uses.
		m_GameParams.Add(p);
		// The same instance is both stored and returned, so setters the caller applies afterwards
		// change the listed level itself.
		return p;
	}

	/// <summary>
	/// Same as the overload above, but takes a full CGameGoal, which can carry a goal target such
	/// as a score step or a shop name.
	/// </summary>
	private CLevelParams CreateNewLevel(	CGameGoal in_GameGoal,
	                                     	ushort in_BasePointCount,
	                                     	byte in_ColorCount,
	                                     	EGameDifficulty in_Difficulty,
	                                     	byte in_GameType,
											bool in_bSetPrevCompleteCondition = true)
	{
		// This overload builds the other 133 levels: every CollectObjects, GetStar and Shop level.
		// Those goals carry a prefab string, a number or a shop name.
		CLevelParams p =new CLevelParams(	in_GameGoal,
		                                 	in_BasePointCount,
		                                 	in_ColorCount,
		                                 	in_Difficulty, 
		                                 	in_GameType);
		if(in_bSetPrevCompleteCondition)
		{
			p.AddCondition(Condition.PrevLevelComplete());
		}
		m_GameParams.Add(p);
		return p;
	}

	/// <summary>
	/// Returns the level just before in_P in play order. Returns null for the first level. It also
	/// returns null for a level that is not in the list, because -1 becomes -2.
	/// </summary>
	public CLevelParams GetPrevParams(CLevelParams in_P)
	{
		// FindIndex scans from the start and compares with ==, a linear search. For the level at
		// index 5 it returns 5, and the decrement below makes that 4.
		int prevIndex = m_GameParams.FindIndex(gp=>{return gp == in_P;});
		--prevIndex;
		// Index 0 and a missing level both end up below zero here, so this single check covers
		// both cases.
		if(prevIndex < 0)
		{
			return null;
		}
		return m_GameParams[prevIndex];
	}

	/// <summary>
	/// An episode boundary is a change of GameType or of difficulty between neighbouring levels.
	/// The very last level returns false, because it has no next level to compare against.
	/// </summary>
	public bool IsLastEpisodeLevel(CLevelParams level)
	{
		// Example with the loaded list: index 15, the last Easy level of GameType 0, is followed
		// by index 16 at Normal difficulty, so the result is true. Index 14 is followed by index
		// 15, which is also Easy and GameType 0, so the result is false.
		CLevelParams nextLevel = GetNextParams(level);
		// A level that is not in the list also gets null from GetNextParams, so it too returns
		// false.
		if(nextLevel == null)
			return false;
		// Either change is enough on its own. Going from index 47 (Hard, GameType 0) to index 48
		// (Easy, GameType 1) changes both, while going from index 31 to 32 changes only
		// difficulty. With the data as loaded, true comes out for indices 15, 31, 47, 63, 79, 95,
		// 111 and 127.
		return (level.GameType != nextLevel.GameType) || (level.Difficulty != nextLevel.Difficulty);
	}

	/// <summary>
	/// Returns null when the level is not in the list or is the last one.
	/// </summary>
	public CLevelParams GetNextParams(CLevelParams level)
	{
		// Uses the same linear == search as GetPrevParams. A miss and the last position both
		// return null, so a caller cannot tell them apart from the result alone.
		int levelIndex = m_GameParams.FindIndex(gp =>{ return gp == level; });
		if(levelIndex == -1 || levelIndex == m_GameParams.Count-1)
		{
			return null;
		}
		// After the guard the index is at most Count-2, so the incremented index always falls
		// inside the list. With 144 levels, index 142 becomes 143.
		++levelIndex;
		return m_GameParams[levelIndex];
	}

	/// <summary>
	/// Searches forward from in_P for the first level in the same menu group whose conditions all
	/// pass, and returns null if none does. If in_P is not in the list, the index is -1, so the
	/// search starts at index 0. in_P must not be null, because its menu group is read.
	/// </summary>
	public CLevelParams GetNextReadyGame(CLevelParams in_P, GameLogicScript in_GameLogic)
	{
		CLevelParams nextReady = null;
		// in_P is matched with ==, and the scan below starts at the position after it.
		int currentIndex = m_GameParams.FindIndex(gp=>{return gp == in_P;});
		// The loop condition ends the scan once nextReady is set. Levels after the first
		// qualifying one are never passed to CheckAll.
		for(int i = currentIndex + 1; i < m_GameParams.Count && nextReady == null; ++i)
		{
			// The menu group is tested first, so Condition.CheckAll runs only for levels in the
			// same group as in_P. Its third argument is passed as null.
			if(m_GameParams[i].GetMenuGroup() == in_P.GetMenuGroup() &&
			   	Condition.CheckAll(m_GameParams[i], in_GameLogic, null))
			{
				nextReady = m_GameParams[i];
			}
		}
		return nextReady;
	}

	/// <summary>
	/// This is the live list in play order, not a copy.
	/// </summary>
	public IEnumerable<CLevelParams> LevelParams
	{
		get
		{
			// Enumerating this yields the levels from index 0 to index 143 in play order, straight
			// from m_GameParams.
			return m_GameParams;
		}
	}

	public void ForEachGameParam(Action<CLevelParams> action)
	{
		// Runs the action on each level in play order, starting at index 0.
		m_GameParams.ForEach(action);
	}

	/// <summary>
	/// Returns the first level, in play order, whose menu group matches the menu type.
	/// </summary>
	public CLevelParams FindFirstLevel(SMenuType in_MenuType)
	{
		// The menu type's group is fetched again for every level visited. The first match in list
		// order wins, and null comes back when no level belongs to that group.
		return FindLevel(gp=>{ return in_MenuType.GetMenuGroup() == gp.GetMenuGroup(); });
	}

	public CLevelParams FindLevel(Predicate<CLevelParams> match)
	{
		// List.Find returns the first match in play order, or null when nothing matches, since
		// CLevelParams is a reference type.
		return m_GameParams.Find(match);
	}

	/// <summary>
	/// Visits only the levels whose menu group matches, in play order.
	/// </summary>
	public void ForEachGameParam(SMenuType in_MenuType, Action<CLevelParams> action)
	{
		m_GameParams.ForEach(gp=>
		                     {
			if(in_MenuType.GetMenuGroup() == gp.GetMenuGroup())
				action(gp);
		});
	}

	/// <summary>
	/// Keeps first-seen order and skips repeats, so with episodes 0, 1 and 2 the result is [0, 1,
	/// 2].
	/// </summary>
	private void CollectGameType()
	{
		// Runs once, from the constructor, after LoadLevels. Calling it again would add nothing,
		// because every type would already be present.
		m_GameParams.ForEach(gp=>
		                     {
			// Contains is a linear scan, but the list holds at most one entry per distinct byte
			// value, which is three after loading.
			if(!m_PresentGameTypes.Contains(gp.GameType))
				m_PresentGameTypes.Add(gp.GameType);
		} );
	}

	public IEnumerable<byte> GetPresentGameTypes()
	{
		// Returns the live list, not a copy. After construction it yields 0, 1 and 2, in that
		// order.
		return m_PresentGameTypes;
	}

	public int GetGameTypeCount()
	{
		// 3 after construction, for GameType values 0, 1 and 2.
		return m_PresentGameTypes.Count;
	}

	/// <summary>
	/// Returns -1 when the level is not in the list.
	/// </summary>
	public int GetLevelIndex(CLevelParams item)
	{
		// IndexOf uses the type's default equality, while the other lookups here use ==. Index 0
		// is the first level and 143 the last.
		return m_GameParams.IndexOf(item);
	}
	
	/// <summary>
	/// Level order here is the play order. Levels of one GameType and difficulty must stay
	/// contiguous, or IsLastEpisodeLevel will report false episode ends. Each block sets up a level
	/// and then tunes it through tParams until the next CreateNewLevel. Goal strings have the form
	/// "Prefab:count[,Prefab:count]"; for example, ObjectGemGreenFXPrefab + ':' + 3 gives
	/// "ObjectGemGreenFX:3". The AddObjects counts match the goal counts, so the board holds
	/// exactly the gems the goal asks for. SetStarScore takes three ascending score thresholds.
	/// </summary>
	void LoadLevels ()
	{
		// tParams is reused for every level. Each CreateNewLevel call reassigns it, so every
		// setter below applies to the most recently created level until the next call. The 144
		// levels form three GameType runs of 48, and each run holds 16 Easy, then 16 Normal, then
		// 16 Hard levels.
		CLevelParams tParams;

		//episode 0 

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' + 3),
		                         100,
		                         3, 
		                         EGameDifficulty.Easy,0, false);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(11);
		tParams.ObjectsSeed = 3;

		// Three thresholds, one per star: 800, then 2500, then 10000.
		tParams.SetStarScore(800, 2500, 10000);
		tParams.AddObjects(ObjectGemGreenFXPrefab, 3);

		
		// Index 1 is the first level to get the default previous-level condition, which points
		// back at index 0. The goal concatenates to
		// "ObjectGemBlueFX:1,ObjectGemGreenFX:1,ObjectGemRedFX:1", and the three AddObjects calls
		// below add one gem of each colour.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 1 ),
		                         100,
		                         4, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(22);
		tParams.ObjectsSeed =12;

		tParams.SetStarScore(1200, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab ,1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		
		// Index 2: five red gems with in_ColorCount 6. Unlike its neighbours it assigns no
		// ObjectsSeed, as several later blocks also do, so that property keeps whatever value
		// CLevelParams gives it.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 5),
		                         100,
		                         6, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(31);
		tParams.SetStarScore(1500, 3000, 12000);
		tParams.AddObjects(ObjectGemRedFXPrefab, 5);
		
		// A score goal with a 60-second limit. It has no board objects, so ObjectsSeed is left
		// unset.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 4),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 60;
		tParams.SetSeeds(16);
		
		tParams.SetStarScore(750, 1500, 2000);
		
		// A shop step. "Shop1" must equal a ShopParam.Name in LoadShops for GetShopParam to find
		// it.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop , "Shop1"),
		                         100,
		                         3, 
		                         EGameDifficulty.Easy,0);
		
		// Index 5 is the first level after the Shop1 step at index 4. Besides its six goal gems it
		// adds one Explode object, so seven objects are requested, while the goal string names
		// only the gems.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 3 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(61);
		tParams.ObjectsSeed = 25;
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 1);
		
		// Index 6: three red and two green gems are requested by both the goal and AddObjects,
		// plus one Explode.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 ), 
		                         100,
		                         6, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(71);
		tParams.ObjectsSeed = 12;
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectExplodeFXPrefab , 1);
		
		// Index 7 assigns no ObjectsSeed and is the first level to add a MultScore object.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemBlueFXPrefab + ':' + 3 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(84);
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectMultScoreFXPrefab , 1);
		
		// Index 8 uses in_ColorCount 3 and MaxTime 30. Its board request totals 14 objects: six
		// gems, one MultScore, one AddTime and six StealTime. It is the only level that calls
		// AddOldHash.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         3, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(91);
		
		tParams.SetStarScore(1500, 3000, 12000);
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectMultScoreFXPrefab, 1);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 1);
		tParams.AddObjects(ObjectStealTimeFXPrefab , 6);
		// The string is kept verbatim. Any change to it changes what this level registers through
		// AddOldHash.
		tParams.AddOldHash("DmQAA1sAAABbAAAAAw4FDjVPYmplY3RHZW1CbHVlRlg6MixPYmplY3RHZW1HcmVlbkZYOjIsT2JqZWN0R2VtUmVkRlg6MgAAAAAAAAAAAAAAAAA");
		
		// Index 9: a GetStar goal with argument 2, in_BasePointCount 50 and MaxTime 60. The value
		// 102 given to SetSeeds here is passed again at index 25.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 60;
		tParams.SetSeeds(102);
		
		tParams.SetStarScore(750, 1500, 2000);
		
		// Index 10: six gems plus one CopyColor and one Explode, eight objects with in_ColorCount
		// 5. It is the first level to place a CopyColor object.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         5, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(115);
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectCopyColorFXPrefab, 1);
		tParams.AddObjects(ObjectExplodeFXPrefab, 1);
		
		// Index 11 has the same goal as index 10, but it adds three Explode objects in place of
		// the CopyColor and single Explode.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         5, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(126);
		tParams.ObjectsSeed = 25;
		
		tParams.SetStarScore(1500, 3000, 12000);
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectExplodeFXPrefab, 3);
		
		
		// Index 12: nine gems, one Rebuild and one Explode, 11 objects in all. Rebuild reaches a
		// board here for the first time.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 3 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(135);
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectGemRedFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab, 1);
		tParams.AddObjects(ObjectExplodeFXPrefab, 1);
		
		// Index 13 is the last collect level before the Shop2 step. Three CopyColor objects join
		// its six gems.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Easy,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(1415);
		tParams.ObjectsSeed = 24;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectCopyColorFXPrefab, 3);
		tParams.AddObjects(ObjectExplodeFXPrefab, 1);
		
		// Index 14 is the Shop2 step. Like all nine shop levels, it sets nothing after
		// construction: no seeds, no star scores and no objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop2"),
		                         101,
		                         3, 
		                         EGameDifficulty.Easy,0);
		
		// Index 15 is the last Easy level of GameType 0. It is built through the EGameGoal
		// overload, sets no MinSiteCount and uses MaxTime 45.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         35,
		                         4, 
		                         EGameDifficulty.Easy,0);
		tParams.SetSeeds(4);
		tParams.MaxTime = 45;
		
		tParams.SetStarScore(750, 1500, 2000);
		
		
		// Index 16 opens Normal difficulty for GameType 0. The star thresholds step up to 2000,
		// 4000 and 15000, and ObjectsSeed is assigned after the AddObjects calls instead of before
		// them.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 1 ),
		                         100, 
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		tParams.SetSeeds(222);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectCopyColorFXPrefab, 4);
		tParams.ObjectsSeed = 4;
		
		// Index 17 repeats the goal, counts and limits of index 16. It differs in SetSeeds (223
		// against 222), in ObjectsSeed (8 against 4) and in adding its CopyColor objects first.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 1 ),
		                         100, 
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		tParams.SetSeeds(223);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectCopyColorFXPrefab, 4);
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.ObjectsSeed = 8;
		
		// Index 18 is the Shop3 step with in_BasePointCount 103. The other shop levels pass 100,
		// 101, 104, 50, 60, 902, 70 and 90.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop3"),
		                         103,
		                         3, 
		                         EGameDifficulty.Normal,0);
		
		
		// Index 19: GetStar with argument 1, a single Rebuild object, and neither a time limit nor
		// a turn limit.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 1),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(1);
		tParams.AddObjects(ObjectRebuildFXPrefab, 1);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		// This line still refers to the score level above, because tParams is reassigned only on
		// the next line. Moving it below that CreateNewLevel would change the level it applies to.
		tParams.ObjectsSeed = 12;
		// Index 20: ten red gems in both the goal and AddObjects, with MaxTime 45.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 10),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		tParams.SetSeeds(550);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 10);
		tParams.ObjectsSeed = 4;
		
		// Index 21: GetStar with argument 2 and two Rebuild objects. Like index 19 it has no time
		// limit.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         50,
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(601);
		tParams.AddObjects(ObjectRebuildFXPrefab, 2);
		tParams.SetStarScore(2000, 4000, 15000);
		tParams.ObjectsSeed = 12;
		
		
		// Index 22: six gems and one AddTime object. Its ObjectsSeed value of 31 is used again at
		// index 38.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 3 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,0);
		
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		tParams.SetSeeds(271);
		tParams.ObjectsSeed = 31;
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 1);

		// Index 23 adds six Explode objects before its eight gems, 14 objects in all.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemBlueFXPrefab + ':' + 5 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		tParams.SetSeeds(281);
		
		// These thresholds, 1000, 2000 and 3000, sit below the 2000, 4000 and 15000 used by the
		// Normal collect levels around this one.
		tParams.SetStarScore(1000, 2000, 3000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 6);
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 5);
		tParams.ObjectsSeed = 35;
		
		// Index 24: in_ColorCount drops to 4, and three AddTime plus three StealTime objects join
		// six gems, 12 objects in all.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         4, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		
		tParams.SetSeeds(290);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 3);
		tParams.AddObjects(ObjectStealTimeFXPrefab , 3);
		
		// Index 25: GetStar with argument 2, in_BasePointCount 60, one Explode object and no time
		// limit. It passes 102 to SetSeeds, the same value as index 9.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         60,
		                         5, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(102);
		
		tParams.SetStarScore(2000, 4000, 15000);
		tParams.AddObjects(ObjectExplodeFXPrefab, 1);
		tParams.ObjectsSeed = 12;
		
		// Index 26 is the first level in play order with in_ColorCount 7. It places nine gems and
		// three AddTime objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 3 ),
		                         100,
		                         7, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		
		tParams.SetSeeds(2112);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectGemRedFXPrefab , 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.ObjectsSeed = 36;
		
		// Index 27 is the first level to place Recolor objects, three of them beside one gem of
		// each colour.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 1 ),
		                         100,
		                         7, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		
		tParams.SetSeeds(2120);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectRecolorFXPrefab  , 3);
		tParams.ObjectsSeed = 37;
		
		// Index 28 is the Shop4 step, three levels before the end of the Normal run of GameType 0.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop4"),
		                         104,
		                         3, 
		                         EGameDifficulty.Normal,0);
		
		// Index 29: six gems, two Rebuild and two AddTime objects, under MaxTime 45.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		
		tParams.SetSeeds(2135);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectRebuildFXPrefab  , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab  , 2);
		tParams.ObjectsSeed = 39;
		
		// Index 30 asks for 15 gems, five of each colour, plus three CopyColor and two AddTime
		// objects, 20 objects in all.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 5 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 5 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 5 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 45;
		
		tParams.SetSeeds(2150);
		
		tParams.SetStarScore(2000, 4000, 15000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 5);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 5);
		tParams.AddObjects(ObjectGemRedFXPrefab , 5);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 2);
		tParams.ObjectsSeed = 40;
		
		// Index 31 is the last Normal level of GameType 0: a FullClear with MaxTime 30 and no
		// board objects.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         100,
		                         5, 
		                         EGameDifficulty.Normal,0);
		tParams.SetSeeds(2160);
		tParams.MaxTime = 30;
		
		tParams.SetStarScore(1000, 2000, 3000);
		
		
		
		// Index 32 opens Hard difficulty for GameType 0. It passes 310 to SetSeeds, a value index
		// 41 passes as well.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 1),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(310);
		// This level limits turns rather than time: 12 turns, with one object that grants extra
		// turns.
		tParams.MaxTurn = 12;
		tParams.AddObjects(ObjectAddTurnsFXPrefab, 1);
		
		tParams.SetStarScore(1000, 2000, 3000);
		tParams.ObjectsSeed = 12;
		
		// Index 33 is the first level to place Tesselate objects, five of them. Every Hard collect
		// level of GameType 0 from here on uses MaxTime 30.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 1 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(323);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.ObjectsSeed = 8;
		
		// Index 34 is the Shop5 step, with in_BasePointCount 50.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop5"),
		                         50,
		                         3, 
		                         EGameDifficulty.Hard,0);
		
		// Index 35 has the same goal and object counts as index 33, with Tesselate listed last
		// instead of first and with different seeds.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 1 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(342);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		tParams.ObjectsSeed = 4;
		
		// Index 36 follows the Normal index 20 with ten red gems, adds five Tesselate objects and
		// cuts MaxTime from 45 to 30.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 10 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		
		tParams.SetSeeds(350);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 10);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		tParams.ObjectsSeed = 4;
		
		// Index 37: GetStar with argument 2, five Tesselate objects and no time limit.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         50,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(360);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.SetStarScore(1000, 2000, 3000);
		tParams.ObjectsSeed = 12;
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 3 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(371);
		tParams.ObjectsSeed = 31;
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);

		// Index 39 reuses the goal, object counts and ObjectsSeed 35 of index 23, with MaxTime 30
		// and the Hard thresholds.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemBlueFXPrefab + ':' + 5 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(381);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 6);
		tParams.AddObjects(ObjectGemRedFXPrefab , 3);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 5);
		tParams.ObjectsSeed = 35;
		
		// Index 40 requests the same twelve objects as index 24, under the Hard MaxTime of 30.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         4, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		
		tParams.SetSeeds(390);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 3);
		tParams.AddObjects(ObjectStealTimeFXPrefab , 3);
		
		// Index 41: GetStar with argument 2, in_BasePointCount 60 and five Tesselate objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         60,
		                         5, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(310);
		
		tParams.SetStarScore(1000, 2000, 3000);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.ObjectsSeed = 12;
		
		
		// Index 42: seven colours, nine gems and five Tesselate objects, 14 in all.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 3 ),
		                         100,
		                         7, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(311);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectGemRedFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		tParams.ObjectsSeed = 12;
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 1 ),
		                         100,
		                         7, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(312);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectTesselateFXPrefab  , 5);
		tParams.ObjectsSeed = 37;
		
		// Index 44 is the Shop6 step, the last shop of GameType 0.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop6"),
		                         60,
		                         3, 
		                         EGameDifficulty.Hard,0);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 2 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(314);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab  , 5);
		tParams.ObjectsSeed = 39;
		
		// Index 46: 15 gems and five Tesselate objects, 20 in all, under MaxTime 30.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' + 5 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' + 5 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' + 5 ),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,0);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 30;
		tParams.SetSeeds(315);
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 5);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 5);
		tParams.AddObjects(ObjectGemRedFXPrefab , 5);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		tParams.ObjectsSeed = 40;
		
		// Index 47 ends GameType 0. The next level, index 48, changes both GameType and
		// difficulty, so IsLastEpisodeLevel reports true here.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         100,
		                         5, 
		                         EGameDifficulty.Hard,0);
		tParams.SetSeeds(316);
		tParams.MaxTime = 30;
		
		tParams.SetStarScore(1000, 2000, 3000);
		
		
		//episode 1
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +5),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		
		tParams.MinSiteCount = 3;
		
		// MaxTime 15 is shared by every Easy level of GameType 1 except its shop step and its
		// closing FullClear.
		tParams.MaxTime = 15;
		tParams.SetSeeds(610);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		// Index 49 is the first of eight Easy GameType 1 levels (indices 49, 50, 52, 53, 54, 57,
		// 58 and 60) that share this six-red goal, the same 13-object request, the same limits and
		// the same thresholds. They differ only in SetSeeds and ObjectsSeed.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(620);
		tParams.ObjectsSeed = 121;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(630);
		tParams.ObjectsSeed = 130;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		// Index 51: GetStar with argument 4, five Tesselate and three AddTime objects, MaxTime 15,
		// and lower thresholds than the collect levels around it.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 4),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 15;
		tParams.SetSeeds(641);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 3);
		
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(650);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(660);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(670);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		// Index 55: GetStar with argument 2. Its ObjectsSeed value of 180 is used again at index
		// 59.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 15;
		tParams.SetSeeds(841);
		tParams.ObjectsSeed = 180;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		tParams.AddObjects(ObjectAddTimeFXPrefab, 3);

		// Shop levels name their shop through the goal. "Shop7" offers lower prices than Shop6 for
		// the same crystals.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop7"),
		                         902,
		                         3, 
		                         EGameDifficulty.Easy,1);
		
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(6100);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(6110);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		// Index 59: GetStar with argument 3, with the same Tesselate and AddTime counts as indices
		// 51 and 55.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 15;
		tParams.SetSeeds(6120);
		tParams.ObjectsSeed = 180;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 3);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +6),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(6130);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);
		
		// Index 61: GetStar with argument 4 and ObjectsSeed 140, the last GetStar level of the
		// Easy run of GameType 1.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 4),
		                         50,
		                         5, 
		                         EGameDifficulty.Easy,1);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 15;
		tParams.SetSeeds(6140);
		tParams.ObjectsSeed = 140;
		tParams.SetStarScore(1500, 3000, 12000);
		
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 3);

		// Index 62 replaces the red gems with six blue ones and uses in_ColorCount 6, keeping the
		// Tesselate, AddTime and Rebuild counts.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +6),
		                         50,
		                         6, 
		                         EGameDifficulty.Easy,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(6150);
		tParams.ObjectsSeed = 100;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 6);
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);

		// Index 63 closes the Easy run of GameType 1: a FullClear with in_BasePointCount 25, four
		// colours and five Tesselate objects, with neither MinSiteCount nor MaxTime set.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         25,
		                         4, 
		                         EGameDifficulty.Easy,1);
		tParams.SetSeeds(4160);
		tParams.ObjectsSeed = 16;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);

		// Index 64 opens Normal for GameType 1. MaxTime rises to 60, and the first three levels
		// each ask for five gems of one colour plus five Tesselate objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(410);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(422);
		tParams.ObjectsSeed = 50;
		
		// The middle threshold here is 5000 rather than 3000 or 3500. Index 81 uses the same three
		// values.
		tParams.SetStarScore(1500, 5000, 12000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(431);
		tParams.ObjectsSeed = 51;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		// Index 67: GetStar with argument 1, ten Tesselate objects and no time limit.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 1),
		                         50,
		                         5, 
		                         EGameDifficulty.Normal,1);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(441);
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 10);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(451);
		tParams.ObjectsSeed = 51;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +3),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(461);
		tParams.ObjectsSeed = 52;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectStealTimeFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +3),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(471);
		tParams.ObjectsSeed = 53;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectStealTimeFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		
		// Index 71 is a FullClear in the middle of a run. Index 72 is still Normal and GameType 1,
		// so IsLastEpisodeLevel gives false here whatever the goal. SetSeeds(4166) is passed again
		// at indices 79 and 95.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         25,
		                         4, 
		                         EGameDifficulty.Normal,1);
		tParams.SetSeeds(4166);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);

		// Index 72: six gems and five Tesselate objects, with the higher thresholds of 2500, 5000
		// and 20000.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(494);
		tParams.ObjectsSeed = 56;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         50,
		                         5, 
		                         EGameDifficulty.Normal,1);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(4102);
		
		tParams.SetStarScore(1500, 3000, 10000);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +1),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(4111);
		tParams.ObjectsSeed = 56;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 3);
		
		// Index 75 asks for uneven counts, one blue, two green and three red, and the AddObjects
		// calls below match them one for one.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +3),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(4126);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 1);
		tParams.AddObjects(ObjectTesselateFXPrefab , 4);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +1),
		                         100,
		                         6, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(4132);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectTesselateFXPrefab , 4);
		tParams.AddObjects(ObjectRecolorFXPrefab , 1);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 1);
		
		// Index 77: seven colours and in_BasePointCount 50, with two CopyColor and six Tesselate
		// objects beside three gems.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +1),
		                         50,
		                         7, 
		                         EGameDifficulty.Normal,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(4141);
		tParams.ObjectsSeed = 4;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab , 6);
		
		// Index 78 is the Shop8 step, one level before the end of the Normal run of GameType 1.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop8"),
		                         70,
		                         3, 
		                         EGameDifficulty.Normal,1);
		
		// Index 79 closes Normal for GameType 1: a FullClear with in_BasePointCount 10 and ten
		// Tesselate objects.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         10,
		                         5, 
		                         EGameDifficulty.Normal,1);
		tParams.SetSeeds(4166);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 10);

		// Index 80 opens Hard for GameType 1 and repeats every setting of index 64 except
		// SetSeeds, which is 510 instead of 410. Indices 81 and 82 follow indices 65 and 66 in the
		// same way.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(510);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(522);
		tParams.ObjectsSeed = 50;
		
		tParams.SetStarScore(1500, 5000, 12000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(532);
		tParams.ObjectsSeed = 51;
		
		tParams.SetStarScore(1500, 3000, 12000);
		tParams.AddObjects(ObjectGemBlueFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		
		// Index 83: GetStar with argument 3, in_BasePointCount 25 and ten Tesselate objects, with
		// no time limit.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         25,
		                         5, 
		                         EGameDifficulty.Hard,1);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(541);
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 10);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +5),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(551);
		tParams.ObjectsSeed = 51;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 5);
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);

		// Index 85: GetStar with argument 3, four colours, MaxTime 15 and 11 objects: five
		// Tesselate, one Rebuild and five AddTime.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         25,
		                         4, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(560);
		tParams.ObjectsSeed = 54;
		
		tParams.SetStarScore(1500, 3000, 10000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.AddObjects(ObjectRebuildFXPrefab, 1);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemRedFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +3 ),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(571);
		tParams.ObjectsSeed = 53;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectStealTimeFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab , 5);
		
		// Index 87 drops MaxTime to 15 and places five AddTime objects among its six gems and four
		// Tesselate.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 15;
		tParams.SetSeeds(586);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 5);
		tParams.AddObjects(ObjectTesselateFXPrefab , 4);
		
		// Index 88: MaxTime 30 and 14 objects: six gems, three Tesselate, two CopyColor and three
		// AddTime.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 30;
		tParams.SetSeeds(594);
		tParams.ObjectsSeed = 56;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         50,
		                         5, 
		                         EGameDifficulty.Hard,1);
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 15;
		tParams.SetSeeds(5102);
		
		tParams.SetStarScore(1500, 3000, 10000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab, 3);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +1),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		tParams.MaxTime = 60;
		tParams.SetSeeds(5111);
		tParams.ObjectsSeed = 56;
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 3);
		
		// Index 91 is another FullClear in the middle of a run. Index 92 is still Hard and
		// GameType 1, so IsLastEpisodeLevel is false here.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         25,
		                         4, 
		                         EGameDifficulty.Hard,1);
		tParams.SetSeeds(5166);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);
		// Index 92 starts on the line directly after the last AddObjects of index 91. The
		// reassignment of tParams alone marks the boundary between them.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 2),
		                         50,
		                         5, 
		                         EGameDifficulty.Hard,1);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(5132);
		
		tParams.SetStarScore(1500, 3000, 10000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 5);

		// Index 93: seven colours, three gems, two CopyColor, six Tesselate and one Recolor
		// object.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +1 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +1),
		                         50,
		                         7, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(5142);
		tParams.ObjectsSeed = 15;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 1);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 1);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 2);
		tParams.AddObjects(ObjectTesselateFXPrefab , 6);
		tParams.AddObjects(ObjectRecolorFXPrefab , 1);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +1),
		                         100,
		                         6, 
		                         EGameDifficulty.Hard,1);
		
		tParams.MinSiteCount = 3;
		
		tParams.MaxTime = 60;
		tParams.SetSeeds(5152);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(2500, 5000, 20000);
		
		tParams.AddObjects(ObjectGemBlueFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemRedFXPrefab , 1);
		tParams.AddObjects(ObjectTesselateFXPrefab , 4);
		tParams.AddObjects(ObjectRecolorFXPrefab , 1);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 1);
		
		// Index 95 is the last level of GameType 1. It repeats index 79's in_BasePointCount of 10,
		// five colours, SetSeeds(4166), ObjectsSeed 12, thresholds and ten Tesselate, but at Hard.
		// Index 96 changes GameType, so IsLastEpisodeLevel is true here.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         10,
		                         5, 
		                         EGameDifficulty.Hard,1);
		tParams.SetSeeds(4166);
		tParams.ObjectsSeed = 12;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 10);
		
		// From here on, levels use GameType 2, the third episode. It has no shop until "Shop9"
		// near its end.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(711);
		tParams.ObjectsSeed = 712;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		// Index 96 places ten Explode objects. Indices 97 and 98, with the same kind of goal,
		// place 7 and 5.
		tParams.AddObjects(ObjectExplodeFXPrefab , 10);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(720);
		
		tParams.ObjectsSeed = 721;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 7);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(731);
		
		tParams.ObjectsSeed = 73;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		// Index 99: GetStar with argument 3, MaxTime 15 and five Explode objects. It begins on the
		// line directly after the last AddObjects of index 98.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Easy,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(740);
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(750);
		
		tParams.ObjectsSeed = 71;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Easy,2);
		tParams.MinSiteCount = 3;
		// SetSeeds(790) is passed again at index 104. That level has the same goal but uses
		// MaxTime 15 and five Explode objects instead of this level's turn limit and fifteen.
		tParams.SetSeeds(790);
		// A turn limit of 5 turns instead of a time limit, with 15 explode objects on the board.
		tParams.MaxTurn = 5;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 15);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(770);
		
		tParams.ObjectsSeed = 73;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		// Index 103 raises the red count to four, matched by four red AddObjects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +4),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(781);
		
		tParams.ObjectsSeed = 732;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 4);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		// Index 104: GetStar with argument 3, MaxTime 15 and five Explode objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Easy,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(790);
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(7100);
		
		tParams.ObjectsSeed = 71;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		// Index 106: three blue and three green gems with one Tesselate and five Explode objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +3),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(7110);
		
		tParams.ObjectsSeed = 72;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 3);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 1);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +3),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(7124);
		
		tParams.ObjectsSeed = 732;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 1);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(7130);
		
		tParams.ObjectsSeed = 71;
		
		tParams.SetStarScore(1500, 3500, 15000);

		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +3),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(7140);
		
		tParams.ObjectsSeed = 7141;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 3);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 2);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Easy,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(7150);
		
		tParams.ObjectsSeed = 7152;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		// Index 111 closes Easy for GameType 2: a FullClear with 15 Explode objects and neither a
		// time limit nor a turn limit.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         75,
		                         5, 
		                         EGameDifficulty.Easy,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(7160);
		tParams.ObjectsSeed = 7162;
		
		tParams.SetStarScore(1500, 3000, 12000);

		tParams.AddObjects(ObjectExplodeFXPrefab, 15);

		// Index 112 opens Normal for GameType 2. Apart from its seeds, it repeats index 100: three
		// blue and two red gems, three Tesselate and five Explode.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(810);
		
		tParams.ObjectsSeed = 81;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(820);
		
		tParams.ObjectsSeed = 82;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(830);
		
		tParams.ObjectsSeed = 83;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Normal,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(840);
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(850);
		
		tParams.ObjectsSeed = 81;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		// Index 117 pairs a five-turn limit with 15 Explode objects, like index 101 but at Normal.
		// It passes 890 to SetSeeds, and index 120 passes 890 too.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Normal,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(890);
		tParams.MaxTurn = 5;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 15);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(870);
		
		tParams.ObjectsSeed = 87;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(880);
		
		tParams.ObjectsSeed = 88;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		// Index 120: GetStar with argument 3 under MaxTime 15 and five Explode objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Normal,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(890);
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +4),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(8100);
		
		tParams.ObjectsSeed = 81;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 4);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 2);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(8111);
		
		tParams.ObjectsSeed = 812;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectTesselateFXPrefab, 3);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(8120);
		
		tParams.ObjectsSeed = 812;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(8130);
		
		tParams.ObjectsSeed = 813;
		
		tParams.SetStarScore(1500, 3500, 15000);

		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +3),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(8141);
		
		tParams.ObjectsSeed = 8141;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 3);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 2);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +4),
		                         75,
		                         6, 
		                         EGameDifficulty.Normal,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(8150);
		
		tParams.ObjectsSeed = 8151;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 4);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 1);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);

		// Index 127 closes Normal for GameType 2 and, unlike index 111, sets MaxTime 15.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         75,
		                         5, 
		                         EGameDifficulty.Normal,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(8161);
		tParams.ObjectsSeed = 8161;
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 15);
		
		// Index 128 opens Hard for GameType 2 with seven colours, MaxTime 45 and 12 objects: three
		// gems, five Explode, one AddTime and three CopyColor.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +2 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +1),
		                         75,
		                         7, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(910);
		
		tParams.ObjectsSeed = 91;
		
		tParams.MaxTime = 45;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 1);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 2);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 1);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 3);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(9201);
		
		tParams.ObjectsSeed = 92;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 1);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		
		// MaxTime can be set after the objects are added, because nothing here depends on the
		// order of these setters.
		tParams.MaxTime = 30;

		// Index 130: five gems, one Tesselate, five Explode and three AddTime objects under
		// MaxTime 30.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(930);
		
		tParams.ObjectsSeed = 93;
		
		tParams.MaxTime = 30;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 1);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);

		// Index 131: GetStar with argument 3, MaxTime 15 and five Explode objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Hard,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(940);
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 5);

		// Index 132: seven colours and seven gems, with three CopyColor, two Explode and three
		// AddTime objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +4),
		                         75,
		                         7, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(955);
		
		tParams.ObjectsSeed = 91;
		
		tParams.MaxTime = 20;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 4);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		
		tParams.MaxTime = 20;
		
		// Index 133 is the last turn-limited level in play order: five turns, 15 Explode objects
		// and thresholds of 1000, 1500 and 3000.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         5, 
		                         EGameDifficulty.Hard,2);
		tParams.MinSiteCount = 3;
		tParams.SetSeeds(990);
		tParams.MaxTurn = 5;
		
		tParams.SetStarScore(1000, 1500, 3000);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 15);

		// Index 134 sets MaxTime 15 after its AddObjects calls and places eight Explode and three
		// AddTime objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         7, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(970);
		
		tParams.ObjectsSeed = 97;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 8);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		
		tParams.MaxTime = 15;
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         7, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(980);
		
		tParams.ObjectsSeed = 98;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 8);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		
		tParams.MaxTime = 15;
		
		// Index 136: GetStar with argument 3, in_BasePointCount 100, five CopyColor and 15 Explode
		// objects, and no time limit.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         100,
		                         5, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(991);
		tParams.ObjectsSeed = 991;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectCopyColorFXPrefab, 5);
		tParams.AddObjects(ObjectExplodeFXPrefab, 15);
		
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         6, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(9101);
		
		tParams.ObjectsSeed = 911;
		
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);

		// Index 138 is the only level with in_ColorCount 8. It places ten CopyColor and five
		// Explode objects.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.GetStar, 3),
		                         75,
		                         8, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(9112);
		
		tParams.ObjectsSeed = 9113;
		
		tParams.SetStarScore(1500, 3000, 12000);
		
		tParams.AddObjects(ObjectCopyColorFXPrefab, 10);
		tParams.AddObjects(ObjectExplodeFXPrefab, 5);
		
		// Index 139 requests sixteen objects: five gems, five Explode, two CopyColor, three
		// AddTime and one Rebuild.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemGreenFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         7, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(9120);
		
		tParams.ObjectsSeed = 915;
		
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemGreenFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		tParams.AddObjects(ObjectRebuildFXPrefab , 1);

		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemRedFXPrefab + ':' +2),
		                         75,
		                         7, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(9130);
		
		tParams.ObjectsSeed = 913;
		
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemRedFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 1);
		tParams.AddObjects(ObjectExplodeFXPrefab , 2);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		
		// Index 141 is the last collect level. It places fifteen objects under MaxTime 15.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.CollectObjects, ObjectGemBlueFXPrefab + ':' +3 + ',' +
		                                                                   ObjectGemGreenFXPrefab + ':' +2),
		                         75,
		                         7, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(9140);
		
		tParams.ObjectsSeed = 914;
		
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1500, 3500, 15000);
		
		tParams.AddObjects(ObjectGemGreenFXPrefab, 2);
		tParams.AddObjects(ObjectGemBlueFXPrefab , 3);
		tParams.AddObjects(ObjectTesselateFXPrefab , 3);
		tParams.AddObjects(ObjectExplodeFXPrefab , 5);
		tParams.AddObjects(ObjectCopyColorFXPrefab , 2);
		tParams.AddObjects(ObjectAddTimeFXPrefab , 3);
		
		// Index 142 is the Shop9 step, the last shop, one level before the end of the list.
		tParams = CreateNewLevel(new CGameGoal(EGameGoal.Shop, "Shop9"),
		                         90,
		                         3, 
		                         EGameDifficulty.Hard,2);
		
		// Index 143 is the final level. GetNextParams returns null for it, and IsLastEpisodeLevel
		// returns false. Its in_BasePointCount of 150 is the highest among the eleven FullClear
		// levels.
		tParams = CreateNewLevel(EGameGoal.FullClear,
		                         150,
		                         6, 
		                         EGameDifficulty.Hard,2);
		
		tParams.MinSiteCount = 3;
		
		tParams.SetSeeds(9160);
		tParams.ObjectsSeed = 916;
		
		tParams.MaxTime = 15;
		
		tParams.SetStarScore(1000, 1500, 2500);
		
		tParams.AddObjects(ObjectExplodeFXPrefab, 15);
	}




	/// <summary>
	/// One description per crystal. The Name values must match the names used by the shop articles
	/// and looked up by GetThingDescription, for example "Cristal_Ruby". TimeSpan.MaxValue is used
	/// as the lifetime for all four crystals.
	/// </summary>
	private void LoadThingDescriptions()
	{
		// The array holds four descriptions, each of a different subclass. Lookups by name and by
		// AoT both return the first match in this order, so the order matters only if two entries
		// share a Name or an AoT type. AoTs is not assigned in these initializers, so the values
		// each description type holds there decide what GetThingDescription(EAoT) finds.
		m_ThingDescriptions = new ThingDescription[]
		{
			new CitrineDescription()
			{
				// Citrine sets only Name, Lifetime and ActivationEffect. Topaz adds
				// SecondsPerLevel 10, RowSize 2 and ColorIndex 2. Ruby adds ExplosionEffect,
				// RowSize 2 and ColorIndex 3. Emerald adds CreationEffect, a Prefabs array of nine
				// board-prefab constants and RowSize 2, with no ColorIndex. Because the Emerald
				// Prefabs reuse the constants above, renaming a constant changes them too.
				Name = "Cristal_Citrine",
				Lifetime = TimeSpan.MaxValue,
				ActivationEffect="ObjectCitrineFXRelease",
			},

			new TopazDescription()
			{
				Name = "Cristal_Topaz",
				Lifetime = TimeSpan.MaxValue,
				SecondsPerLevel = 10,
				RowSize = 2,
				ColorIndex = 2,
				ActivationEffect="ObjectTopazFXRelease",
			},

			new RubyDescription()
			{
				Name = "Cristal_Ruby",
				Lifetime = TimeSpan.MaxValue,
				ExplosionEffect = "ObjectExplodeFXRelease",
				RowSize = 2,
				ColorIndex = 3,
				ActivationEffect="ObjectRubyFXRelease",
			},

			new EmeraldDescription()
			{
				Name = "Cristal_Emerald",
				Lifetime = TimeSpan.MaxValue,
				CreationEffect = "ObjectEmeraldActionFX",
				Prefabs= new string[]{ObjectMultScoreFXPrefab, ObjectExplodeFXPrefab, ObjectTesselateFXPrefab,
					ObjectAddTimeFXPrefab, ObjectCopyColorFXPrefab, ObjectAddTimeFXPrefab, ObjectRecolorFXPrefab, 
					ObjectAddTurnsFXPrefab, ObjectExplodeFXPrefab},
				RowSize = 2,
				ActivationEffect="ObjectEmeraldFXRelease",
			},
		};
	}




	/// <summary>
	/// Prices are in the DiamondsFundName fund. Shop tiers rise with the crystal level, and later
	/// shops cost less for the same offer: Citrine level 1 costs 10 in Shop1 to Shop6 but 5 in
	/// Shop7 to Shop9.
	/// </summary>
	private void LoadShops ()
	{

		// Every price in both arrays charges this one fund name, so changing DiamondsFundName
		// moves all 134 offers to the new fund. The first life article wraps a CFundI named "Life"
		// with amount 100 and costs 1. Unlike the LifeExt packs, it does not set ShowFundCount.
		string diamonds = DiamondsFundName;
		// Bulk LifeExt packs cost less per unit: 1 for 10, 5 for 40 (8 each), and 10 for 75 (7.5
		// each).
		m_LifeArticles =new ShopArticle[] 
		{
			new ShopArticle(new CFundI("Life", 100),diamonds, 1),
			new ShopArticle(new CFundI("LifeExt", 1), diamonds, 10){ShowFundCount = true},
			new ShopArticle(new CFundI("LifeExt", 5), diamonds, 40){ShowFundCount = true},
			new ShopArticle(new CFundI("LifeExt", 10), diamonds, 75){ShowFundCount = true},
		};

		// Each Name must equal the string in a level's Shop goal. Shops grow by one level per
		// crystal as the game goes on: Shop1 has level 1 only, and Shop5 has up to level 5 for
		// Citrine and Ruby and up to level 4 for Emerald and Topaz.
		m_ShopParams = new ShopParam[] {
			new ShopParam()
			{
				// Shop1 is the first of nine shops, which hold 2, 6, 10, 14, 18, 20, 20, 20 and 20
				// articles, 130 in all. Within each shop a crystal's price rises with its level.
				// Shop7 to Shop9 keep all twenty offers and keep lowering prices: Topaz level 5
				// costs 320 in Shop6, then 300, 275 and 250. The shop steps sit at level indices
				// 4, 14, 18, 28, 34, 44, 56, 78 and 142.
				Name="Shop1",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 10),
					new ShopArticle("Cristal_Ruby", 1, diamonds, 20),
				}
			},			

			new ShopParam()
			{
				Name="Shop2",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 10),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 20),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 20),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 30),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 30),
					new ShopArticle("Cristal_Topaz", 1, diamonds, 40),
				}
			},

			new ShopParam()
			{
				Name="Shop3",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 10),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 20),
					new ShopArticle("Cristal_Citrine", 3, diamonds, 30),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 20),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 30),
					new ShopArticle("Cristal_Ruby", 3, diamonds, 40),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 30),
					new ShopArticle("Cristal_Emerald", 2, diamonds, 40),
					
					new ShopArticle("Cristal_Topaz", 1, diamonds, 40),
					new ShopArticle("Cristal_Topaz", 2, diamonds, 50),
				}
			},

			new ShopParam()
			{
				Name="Shop4",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 10),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 20),
					new ShopArticle("Cristal_Citrine", 3, diamonds, 30),
					new ShopArticle("Cristal_Citrine", 4, diamonds, 80),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 20),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 30),
					new ShopArticle("Cristal_Ruby", 3, diamonds, 40),
					new ShopArticle("Cristal_Ruby", 4, diamonds, 100),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 30),
					new ShopArticle("Cristal_Emerald", 2, diamonds, 40),
					new ShopArticle("Cristal_Emerald", 3, diamonds, 50),
					
					new ShopArticle("Cristal_Topaz", 1, diamonds, 40),
					new ShopArticle("Cristal_Topaz", 2, diamonds, 50),
					new ShopArticle("Cristal_Topaz", 3, diamonds, 60),
				}
			},

			new ShopParam()
			{
				Name="Shop5",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 10),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 20),
					new ShopArticle("Cristal_Citrine", 3, diamonds, 30),
					new ShopArticle("Cristal_Citrine", 4, diamonds, 80),
					new ShopArticle("Cristal_Citrine", 5, diamonds, 200),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 20),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 30),
					new ShopArticle("Cristal_Ruby", 3, diamonds, 40),
					new ShopArticle("Cristal_Ruby", 4, diamonds, 100),
					new ShopArticle("Cristal_Ruby", 5, diamonds, 240),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 30),
					new ShopArticle("Cristal_Emerald", 2, diamonds, 40),
					new ShopArticle("Cristal_Emerald", 3, diamonds, 50),
					new ShopArticle("Cristal_Emerald", 4, diamonds, 120),
					
					new ShopArticle("Cristal_Topaz", 1, diamonds, 40),
					new ShopArticle("Cristal_Topaz", 2, diamonds, 50),
					new ShopArticle("Cristal_Topaz", 3, diamonds, 60),
					new ShopArticle("Cristal_Topaz", 4, diamonds, 140),
				}
			},

			new ShopParam()
			{
				Name="Shop6",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 10),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 20),
					new ShopArticle("Cristal_Citrine", 3, diamonds, 30),
					new ShopArticle("Cristal_Citrine", 4, diamonds, 80),
					new ShopArticle("Cristal_Citrine", 5, diamonds, 200),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 20),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 30),
					new ShopArticle("Cristal_Ruby", 3, diamonds, 40),
					new ShopArticle("Cristal_Ruby", 4, diamonds, 100),
					new ShopArticle("Cristal_Ruby", 5, diamonds, 240),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 30),
					new ShopArticle("Cristal_Emerald", 2, diamonds, 40),
					new ShopArticle("Cristal_Emerald", 3, diamonds, 50),
					new ShopArticle("Cristal_Emerald", 4, diamonds, 120),
					new ShopArticle("Cristal_Emerald", 5, diamonds, 280),
					
					new ShopArticle("Cristal_Topaz", 1, diamonds, 40),
					new ShopArticle("Cristal_Topaz", 2, diamonds, 50),
					new ShopArticle("Cristal_Topaz", 3, diamonds, 60),
					new ShopArticle("Cristal_Topaz", 4, diamonds, 140),
					new ShopArticle("Cristal_Topaz", 5, diamonds, 320),
				}
			},

			new ShopParam()
			{
				Name="Shop7",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 5),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 15),
					new ShopArticle("Cristal_Citrine", 3, diamonds, 25),
					new ShopArticle("Cristal_Citrine", 4, diamonds, 70),
					new ShopArticle("Cristal_Citrine", 5, diamonds, 180),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 15),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 25),
					new ShopArticle("Cristal_Ruby", 3, diamonds, 35),
					new ShopArticle("Cristal_Ruby", 4, diamonds, 90),
					new ShopArticle("Cristal_Ruby", 5, diamonds, 220),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 25),
					new ShopArticle("Cristal_Emerald", 2, diamonds, 35),
					new ShopArticle("Cristal_Emerald", 3, diamonds, 45),
					new ShopArticle("Cristal_Emerald", 4, diamonds, 110),
					new ShopArticle("Cristal_Emerald", 5, diamonds, 260),
					
					new ShopArticle("Cristal_Topaz", 1, diamonds, 35),
					new ShopArticle("Cristal_Topaz", 2, diamonds, 45),
					new ShopArticle("Cristal_Topaz", 3, diamonds, 55),
					new ShopArticle("Cristal_Topaz", 4, diamonds, 130),
					new ShopArticle("Cristal_Topaz", 5, diamonds, 300),
				}
			},

			new ShopParam()
			{
				Name="Shop8",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 5),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 10),
					new ShopArticle("Cristal_Citrine", 3, diamonds, 20),
					new ShopArticle("Cristal_Citrine", 4, diamonds, 60),
					new ShopArticle("Cristal_Citrine", 5, diamonds, 150),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 10),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 20),
					new ShopArticle("Cristal_Ruby", 3, diamonds, 30),
					new ShopArticle("Cristal_Ruby", 4, diamonds, 70),
					new ShopArticle("Cristal_Ruby", 5, diamonds, 180),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 20),
					new ShopArticle("Cristal_Emerald", 2, diamonds, 30),
					new ShopArticle("Cristal_Emerald", 3, diamonds, 40),
					new ShopArticle("Cristal_Emerald", 4, diamonds, 90),
					new ShopArticle("Cristal_Emerald", 5, diamonds, 220),
					
					new ShopArticle("Cristal_Topaz", 1, diamonds, 30),
					new ShopArticle("Cristal_Topaz", 2, diamonds, 40),
					new ShopArticle("Cristal_Topaz", 3, diamonds, 50),
					new ShopArticle("Cristal_Topaz", 4, diamonds, 110),
					new ShopArticle("Cristal_Topaz", 5, diamonds, 275),
				}
			},

			new ShopParam()
			{
				Name="Shop9",
				Articles =new ShopArticle[] 
				{
					new ShopArticle("Cristal_Citrine", 1, diamonds, 5),
					new ShopArticle("Cristal_Citrine", 2, diamonds, 10),
					new ShopArticle("Cristal_Citrine", 3, diamonds, 20),
					new ShopArticle("Cristal_Citrine", 4, diamonds, 50),
					new ShopArticle("Cristal_Citrine", 5, diamonds, 140),
					
					new ShopArticle("Cristal_Ruby", 1, diamonds, 10),
					new ShopArticle("Cristal_Ruby", 2, diamonds, 20),
					new ShopArticle("Cristal_Ruby", 3, diamonds, 30),
					new ShopArticle("Cristal_Ruby", 4, diamonds, 60),
					new ShopArticle("Cristal_Ruby", 5, diamonds, 160),
					
					new ShopArticle("Cristal_Emerald", 1, diamonds, 20),
					new ShopArticle("Cristal_Emerald", 2, diamonds, 30),
					new ShopArticle("Cristal_Emerald", 3, diamonds, 40),
					new ShopArticle("Cristal_Emerald", 4, diamonds, 80),
					new ShopArticle("Cristal_Emerald", 5, diamonds, 200),
					
					new ShopArticle("Cristal_Topaz", 1, diamonds, 30),
					new ShopArticle("Cristal_Topaz", 2, diamonds, 40),
					new ShopArticle("Cristal_Topaz", 3, diamonds, 50),
					new ShopArticle("Cristal_Topaz", 4, diamonds, 100),
					new ShopArticle("Cristal_Topaz", 5, diamonds, 250),
				}
			},
		};
	}
}
