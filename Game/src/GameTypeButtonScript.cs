/*
 * Tints the button's default colour with the main menu's colour for its game type at full opacity,
 * then sends OnHover true and false.
 */
using UnityEngine;

public class GameTypeButtonScript : MonoBehaviour
{
    public SMenuType m_MenuType;

	void Start () 
	{
		Color color = MainMenuScript.Instance().m_GameTypeColors[(int)m_MenuType.GameType];
		color.a = 1;
		
		UIButton button = gameObject.GetComponent<UIButton>();
		button.defaultColor = color;

		gameObject.SendMessage("OnHover", true);
		gameObject.SendMessage("OnHover", false);
	}
}
