/*
 * Keeps friend leaderboards per level. CTopLister holds one CTopPlayersList per set of level core
 * parameters, creates it on first request and forwards queries to it. Each list keeps entries in
 * CTopPlayerInfo.LevelComparer order through binary-search insertion. Each read re-inserts the own
 * player from the saved level value, so position and contents follow the latest save.
 */
using System;
using System.Collections.Generic;
using ColorGlassesCommon;

public class CTopPlayersList
{
	public CTopPlayersList(CLevelCoreParams in_CoreParams)
	{
		m_CoreParams = in_CoreParams;
		// In the editor the list is seeded with eight fixed test entries, and that step also adds
		// the own player.
		if (UnityEngine.Application.isEditor)
		{
			List<CTopPlayerInfo> testFriends = new List<CTopPlayerInfo>();

			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_1"), new CLevelValue(10000)));
			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_2"), new CLevelValue(42423)));
			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_3"), new CLevelValue(98687)));
			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_4"), new CLevelValue(87454)));
			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_5"), new CLevelValue(85760)));
			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_6"), new CLevelValue(98345)));
			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_7"), new CLevelValue(20934)));
			testFriends.Add(new CTopPlayerInfo(new SSocialID(ESocialType.VK, "vk_test_8"), new CLevelValue(92834)));

			AddTopFriends(testFriends);
		}
		else
			AddOwnPlayer();
	}

	private readonly List<CTopPlayerInfo> m_PlayerInfo = new List<CTopPlayerInfo>();
	private readonly CLevelCoreParams m_CoreParams;
	private int m_OwnPlayerPosition;

	/// <summary>
	/// Each read re-inserts the own player first and then returns its zero-based index in the
	/// sorted list.
	/// </summary>
	public int OwnPlayerPosition
	{
		get
		{
			AddOwnPlayer();
			return m_OwnPlayerPosition;
		}
	}

	public bool EqualCoreParam(CLevelCoreParams other)
	{
		return Object.Equals(m_CoreParams, other);
	}

	private int AddPlayerToTop(SSocialID in_SocID, CLevelValue in_LevelValue)
	{
		//replace with new value
		m_PlayerInfo.RemoveAll(t => t.m_ID == in_SocID);

		CTopPlayerInfo tpi = new CTopPlayerInfo(in_SocID, in_LevelValue);

		int insIndex = m_PlayerInfo.BinarySearch(tpi, CTopPlayerInfo.LevelComparer);
		// A negative result is the complement of the insertion point, so -3 gives 2. When an equal
		// entry is found, its own index is returned and the new entry goes before it.
		if (insIndex < 0)
			insIndex = ~insIndex;

		m_PlayerInfo.Insert(insIndex, tpi);

		return insIndex;
	}

	private void AddOwnPlayer()
	{
		//update own player max levels
		CLevelValue ownLevelValue = GameSaver.GetInstance().GetPlayerLevelValue(m_CoreParams);
		m_OwnPlayerPosition = AddPlayerToTop(SocialBaseScript.GetInstance().GetPlayerSocialId(), ownLevelValue);
	}

	/// <summary>
	/// Replaces the whole list: friends are inserted in sort order one by one, then the own player.
	/// </summary>
	public void AddTopFriends(List<CTopPlayerInfo> in_FriendsList)
	{
		m_PlayerInfo.Clear();
		in_FriendsList.ForEach(fr =>
		{
			int insIndex = m_PlayerInfo.BinarySearch(fr, CTopPlayerInfo.LevelComparer);
			if (insIndex < 0)
				insIndex = ~insIndex;

			m_PlayerInfo.Insert(insIndex, fr);
		}
		);
		AddOwnPlayer();
	}

	/// <summary>
	/// Returns the internal list itself, so callers see later changes to it.
	/// </summary>
	public List<CTopPlayerInfo> GetTopList()
	{
		AddOwnPlayer();
		return m_PlayerInfo;
	}
}


//===========================================================
public class CTopLister
{
	private readonly List<CTopPlayersList> m_lstTopLists = new List<CTopPlayersList>();

	public CTopLister()
	{
	}

	public static CTopLister GetInstance()
	{
		return GameLogicScript.Instance.GetScoreSaver().GetTopLister();
	}


	/// <summary>
	/// Matches lists by Object.Equals on the core parameters and creates one when none matches, so
	/// it never returns null.
	/// </summary>
	private CTopPlayersList GetTopListByLevel(CLevelCoreParams in_CoreParams)
	{
		CTopPlayersList ltpResult = m_lstTopLists.Find(tl => tl.EqualCoreParam(in_CoreParams));

		if (ltpResult != null)
			return ltpResult;

		ltpResult = new CTopPlayersList(in_CoreParams);
		m_lstTopLists.Add(ltpResult);

		return ltpResult;
	}

	public int GetPlayerPlaceInFriends(CLevelCoreParams in_CoreParams)
	{
		CTopPlayersList ltpResult = GetTopListByLevel(in_CoreParams);

		return ltpResult == null ? 1 : ltpResult.OwnPlayerPosition;
	}

	public int GetFriendsInLevelCount(CLevelCoreParams in_CoreParams)
	{
		CTopPlayersList ltpResult = GetTopListByLevel(in_CoreParams);
		return ltpResult.GetTopList().Count;
	}

	public void ForEach_TopList(CLevelCoreParams in_CoreParams, Action<CTopPlayerInfo> in_act)
	{
		CTopPlayersList ltpResult = GetTopListByLevel(in_CoreParams);
		ltpResult.GetTopList().ForEach(in_act);
	}

	public void AddTopFriends(CLevelCoreParams in_CoreParams, List<CTopPlayerInfo> in_FriendsList)
	{
		CTopPlayersList ltpResult = GetTopListByLevel(in_CoreParams);
		ltpResult.AddTopFriends(in_FriendsList);
	}
}
