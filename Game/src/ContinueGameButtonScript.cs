/*
 * Remembers what the end-game panel's button does when clicked, plus the game to start for
 * NextGame.
 */
using UnityEngine;

public class ContinueGameButtonScript : MonoBehaviour
{ 
    public MainMenuScript.CMenuStartNewGame    m_StartNewGame;
    
    private EContinueGameButtonState m_State;
    public EContinueGameButtonState State
    {
        get { return m_State; }
        set { m_State = value; }
    }
	
}
