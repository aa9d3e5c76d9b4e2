using System.Text;
using UnityEngine;

/// <summary>
/// The friends' top of the current level, shown with the start and end panels: the player's place
/// and the list of scores.
/// </summary>
public class TopScorePanelScript : MonoBehaviour
{
	public UILabel m_PlaceLabel;
	public UILabel m_ListLabel;

	private static TopScorePanelScript m_Instance;

	public static TopScorePanelScript GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	public void SwitchOnOff(bool in_On)
	{
		gameObject.SetActive(in_On);
		CLevelParams level = GameLogicScript.Instance.GetCurrentGameParams();
		if (!in_On || level == null)
			return;

		CTopLister lister = CTopLister.GetInstance();
		int place = lister.GetPlayerPlaceInFriends(level.m_CoreParams) + 1;
		m_PlaceLabel.text = string.Format("{0}/{1}{2}", place, lister.GetFriendsInLevelCount(level.m_CoreParams),
			GameLogicScript.Instance.IsPlayerUpPlace() ? " +" : string.Empty);

		StringBuilder sb = new StringBuilder();
		lister.ForEach_TopList(level.m_CoreParams, p => sb.AppendLine(p.m_ID.m_ID + " " + p.m_Value.Score));
		m_ListLabel.text = sb.ToString();
	}
}
