/*
 * Fills the end-game panel with time, score, turn, stars and the previous best score from
 * GameLogicScript, plus a localized text keyed by the open reason. It then picks one of four
 * states and labels for the continue button and activates the panel. The click handler reads that
 * state back from the button's ContinueGameButtonScript and calls the matching MainMenuScript
 * action, so Open must set the state before a click.
 */
using System.Globalization;
using UnityEngine;

public class EndGamePanelScript : MonoBehaviour
{
    public GameObject 				        m_ResultScoreWidget;	        // widget for displaying score	
    public GameObject 				        m_ResultTurnWidget;		        // widget for displaying turn number
    public GameObject 				        m_ResultTimeWidget;		        // widget for displaying time
    public GameObject 				        m_ResultStarWidget;		        // widget for displaying stars
	public GameObject						m_ResultTextWidget;				// widget for featured text
	public GameObject				        m_PrevBestScoreWidget;	        // widget for displaying previously ( as last time of playing this game )
	public GameObject						m_ContinueButtonWidget;			// Widget of continue button
	
    void Start()
    {
        // Assigning with = replaces any earlier click delegate on that widget.
        UIEventListener.Get(m_ContinueButtonWidget).onClick = OnContinueButtonClick;
    }

    public void Open(EndGamePanelOpenReason in_Reason)
    {
        Debug.Log( "Open Reason: " + in_Reason );
        GameLogicScript gameLogic = GameLogicScript.Instance;

        // fill game information
        NGUISupport.SetWidgetText( m_ResultTimeWidget,  gameLogic.GetGameTime().ToString("F0"));                
		NGUISupport.SetWidgetText( m_ResultScoreWidget, gameLogic.GetScore().ToString(CultureInfo.InvariantCulture));
		NGUISupport.SetWidgetText( m_ResultTurnWidget,  gameLogic.GetTurn().ToString(CultureInfo.InvariantCulture));						
		NGUISupport.SetWidgetProgress( m_ResultStarWidget,		gameLogic.GetCurrentStarCount_01() );
		
            NGUISupport.SetWidgetText( m_PrevBestScoreWidget, gameLogic.PrevBestScore.ToString(CultureInfo.InvariantCulture) );

	    // The enum member's name is the localization key, for example "Continue".
	    string resultString = Localization.Get(in_Reason.ToString());
	    NGUISupport.SetWidgetText(m_ResultTextWidget, resultString);
		
        ContinueGameButtonScript buttonScript       = m_ContinueButtonWidget.GetComponent<ContinueGameButtonScript>();

		// Expects a child named "Label" holding a UILabel.
		Transform labelTransform			        = m_ContinueButtonWidget.transform.FindChild("Label");
		UILabel buttonText			                = labelTransform.GetComponent<UILabel>();
		
        // Reason Continue resumes the game. Otherwise, a completed game offers the next ready
        // game, or the game menu when there is none, and an unfinished game offers Restart.
        if (in_Reason == EndGamePanelOpenReason.Continue)
		{
			buttonScript.State = EContinueGameButtonState.Continue;
			buttonText.text = Localization.Get("CONTINUE");
		}
		else
		{
			if (GameLogicScript.Instance.IsGameComplete())
			{
				// Stored on the button so the click handler can start that same game.
				buttonScript.m_StartNewGame = gameLogic.GetNextReadyGame();
				if (buttonScript.m_StartNewGame == null)
				{
					buttonScript.State = EContinueGameButtonState.GameMenu;
					buttonText.text = Localization.Get("GAMEMENU");
				}
				else
				{
					buttonScript.State = EContinueGameButtonState.NextGame;
					buttonText.text = Localization.Get("NEXTGAME");					
				}
			}
			else
			{
				buttonScript.State = EContinueGameButtonState.Restart;
				buttonText.text = Localization.Get("RESTART");
			}
		}

		// Activated only after all widgets are filled.
		gameObject.SetActive(true);
    }
    
    private void OnDisable()
    {
    }

	private void OnContinueButtonClick( GameObject go )
	{
        ContinueGameButtonScript script = go.GetComponent<ContinueGameButtonScript>();
		
		// A state not matched below does nothing.
		switch (script.State)
		{
			case EContinueGameButtonState.Continue:
				MainMenuScript.Instance().ContinueGame();
				break;
			case EContinueGameButtonState.Restart:
				MainMenuScript.Instance().RestartGame(true);
				break;
			case EContinueGameButtonState.NextGame:
				MainMenuScript.Instance().StartNewGame(script.m_StartNewGame);
				break;
			case EContinueGameButtonState.GameMenu:
				MainMenuScript.Instance().OpenGameTypeMenu();
				break;
		}
	}
	
}
