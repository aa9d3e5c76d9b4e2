using System;
using System.Collections.Generic;
using ColorGlassesCommon;
using UnityEngine;

[Serializable]
public class CLevelParams
{
	/// <summary>
	/// Holds the goal, point and color counts, difficulty, limits and seeds. Most properties and
	/// methods here forward to it, and GetName serializes it, so it is what identifies the level.
	/// </summary>
	public readonly CLevelCoreParams m_CoreParams = new CLevelCoreParams();

	public List<Condition> m_Conditions;

	/// <summary>
	/// Star thresholds: a score at or above each value earns that star. Every constructor sets them
	/// to 0, 30000 and 70000 until SetStarScore replaces them.
	/// </summary>
	public int m_StarScore1;

	public int m_StarScore2;

	public int m_StarScore3;

	public List<KeyValuePair<string, int>> m_Objects;

	public int m_ObjectsSeed;

	/// <summary>
	/// Kept newest first by AddOldHash; it stays null until the first hash is added.
	/// </summary>
	private string[] m_OldHashes;

	/// <summary>
	/// Not serialized, so a deserialized instance starts with it null and GetName rebuilds it.
	/// </summary>
	[NonSerialized]
	private string m_CachedName;

	public ushort BasePointCount
	{
		get
		{
			return this.m_CoreParams.m_BasePointCount;
		}
	}

	public CGameGoal GameGoal
	{
		get
		{
			return this.m_CoreParams.m_GameGoal;
		}
	}

	public EGameDifficulty Difficulty
	{
		get
		{
			return this.m_CoreParams.m_Difficulty;
		}
	}

	public byte ColorCount
	{
		get
		{
			return this.m_CoreParams.m_ColorCount;
		}
	}

	public byte MinSiteCount
	{
		get
		{
			return this.m_CoreParams.m_MinSiteCount;
		}
		set
		{
			this.m_CoreParams.m_MinSiteCount = value;
		}
	}

	public byte MaxTurn
	{
		get
		{
			return this.m_CoreParams.m_MaxTurn;
		}
		set
		{
			this.m_CoreParams.m_MaxTurn = value;
		}
	}

	public ushort MaxTime
	{
		get
		{
			return this.m_CoreParams.m_MaxTime;
		}
		set
		{
			this.m_CoreParams.m_MaxTime = value;
		}
	}

	public long Seeds
	{
		get
		{
			return this.m_CoreParams.m_Seeds;
		}
	}

	public int ObjectsSeed
	{
		get
		{
			return this.m_ObjectsSeed;
		}
		set
		{
			this.m_ObjectsSeed = value;
		}
	}

	public byte GameType
	{
		get
		{
			return this.m_CoreParams.m_GameType;
		}
		set
		{
			this.m_CoreParams.m_GameType = value;
		}
	}

	public string[] OldHashes
	{
		get
		{
			return this.m_OldHashes;
		}
	}

	public CLevelParams()
	{
		this.m_CoreParams = new CLevelCoreParams();
		// With a first threshold of 0, any non-negative score earns at least one star.
		this.m_StarScore1 = 0;
		this.m_StarScore2 = 30000;
		this.m_StarScore3 = 70000;
	}

	public CLevelParams(EGameGoal in_GameGoal, ushort in_BasePointCount, byte in_ColorCount, EGameDifficulty in_Difficulty, byte in_GameType)
	{
		this.m_CoreParams = new CLevelCoreParams(in_GameGoal, in_BasePointCount, in_ColorCount, in_Difficulty, in_GameType);
		this.m_StarScore1 = 0;
		this.m_StarScore2 = 30000;
		this.m_StarScore3 = 70000;
	}

	public CLevelParams(CGameGoal in_GameGoal, ushort in_BasePointCount, byte in_ColorCount, EGameDifficulty in_Difficulty, byte in_GameType)
	{
		this.m_CoreParams = new CLevelCoreParams(in_GameGoal, in_BasePointCount, in_ColorCount, in_Difficulty, in_GameType);
		this.m_StarScore1 = 0;
		this.m_StarScore2 = 30000;
		this.m_StarScore3 = 70000;
	}

	/// <summary>
	/// Creates the list on first use and appends the pair without checking for an existing name, so
	/// a name can appear more than once.
	/// </summary>
	public void AddObjects(string name, int count)
	{
		if (this.m_Objects == null)
		{
			this.m_Objects = new List<KeyValuePair<string, int>>();
		}
		this.m_Objects.Add(new KeyValuePair<string, int>(name, count));
	}

	public void SetSeeds(int in_Seed)
	{
		this.m_CoreParams.SetSeeds(in_Seed);
	}

	public void SetSeeds(int in_Seed1, int in_Seed2)
	{
		this.m_CoreParams.SetSeeds(in_Seed1, in_Seed2);
	}

	public int GetSeed()
	{
		return this.m_CoreParams.GetSeed();
	}

	public int GetMenuGroup()
	{
		return this.m_CoreParams.GetMenuGroup();
	}

	public void SetStarScore(int in_ForFirstStar, int in_ForSecondStar, int in_ForThirdStar)
	{
		this.m_StarScore1 = in_ForFirstStar;
		this.m_StarScore2 = in_ForSecondStar;
		this.m_StarScore3 = in_ForThirdStar;
	}

	public bool IsTimeRestriction()
	{
		return this.m_CoreParams.IsTimeRestriction();
	}

	public bool IsTurnRestriction()
	{
		return this.m_CoreParams.IsTurnRestriction();
	}

	/// <summary>
	/// Creates the list lazily, so m_Conditions stays null for a level that has no conditions.
	/// </summary>
	public void AddCondition(Condition in_C)
	{
		if (this.m_Conditions == null)
		{
			this.m_Conditions = new List<Condition>();
		}
		this.m_Conditions.Add(in_C);
	}

	/// <summary>
	/// Maps the star count to a fill value: 0 gives 0, 1 gives 0.4, 2 gives 0.7, and any other
	/// count, which is 3 from GetStarCount, gives 1.1.
	/// </summary>
	public float GetStarCount_01(GameSaver in_ScoreSaver)
	{
		int starCount = this.GetStarCount(in_ScoreSaver);
		if (starCount == 0)
		{
			return 0f;
		}
		if (starCount == 1)
		{
			return 0.4f;
		}
		if (starCount == 2)
		{
			return 0.7f;
		}
		return 1.1f;
	}

	public int GetStarCount(GameSaver in_ScoreSaver)
	{
		long score = in_ScoreSaver.GetScore(this.m_CoreParams);
		return this.GetStarCount(score);
	}

	/// <summary>
	/// Compares the score against the thresholds in ascending order, so they are expected to rise.
	/// With the defaults, 45000 is not below 0 or 30000 but is below 70000, so it earns 2 stars; a
	/// negative score earns 0.
	/// </summary>
	public int GetStarCount(long score)
	{
		if (score < this.m_StarScore1)
		{
			return 0;
		}
		if (score < this.m_StarScore2)
		{
			return 1;
		}
		if (score < this.m_StarScore3)
		{
			return 2;
		}
		return 3;
	}

	/// <summary>
	/// Prepends rather than appends. It allocates an array one longer, puts the value at index 0
	/// and copies the old entries from index 1. For example, ["a"] followed by AddOldHash("b")
	/// becomes ["b","a"].
	/// </summary>
	public void AddOldHash(string value)
	{
		if (this.m_OldHashes == null)
		{
			this.m_OldHashes = new string[]
			{
				value
			};
			return;
		}
		string[] oldHashes = this.m_OldHashes;
		this.m_OldHashes = new string[this.m_OldHashes.Length + 1];
		this.m_OldHashes[0] = value;
		oldHashes.CopyTo(this.m_OldHashes, 1);
	}

	/// <summary>
	/// The name is the Base64 form of the serialized core params. It is computed on the first call
	/// and then reused from m_CachedName.
	/// </summary>
	public string GetName()
	{
		if (string.IsNullOrEmpty(this.m_CachedName))
		{
			this.m_CachedName = ObjectSerializator.SaveToBase64String<CLevelCoreParams>(this.m_CoreParams);
		}
		return this.m_CachedName;
	}

	public override string ToString()
	{
		// Reports a condition count of 0 when no condition list exists.
		return string.Format("{0}, cond:{1}, s1: {2}, s2: {3}, s3: {4} ",
			this.m_CoreParams,
			(this.m_Conditions != null) ? this.m_Conditions.Count : 0,
			this.m_StarScore1,
			this.m_StarScore2,
			this.m_StarScore3);
	}
}
