/*
 * Holds a MainMenuScript.CMenuStartNewGame value set on a menu button.
 */
using UnityEngine;

public class MenuButtonScript : MonoBehaviour {
	public MainMenuScript.CMenuStartNewGame m_StartNewGame;
}
