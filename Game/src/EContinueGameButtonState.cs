/// <summary>
/// Four continue-button states, valued zero to three in the order listed.
/// </summary>
public enum EContinueGameButtonState
{
	Continue,
	Restart,
	NextGame,
	GameMenu,
}
