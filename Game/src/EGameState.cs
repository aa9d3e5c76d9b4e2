/// <summary>
/// Game run states; Stopped is explicitly zero, so a default EGameState is Stopped.
/// </summary>
public enum EGameState
{
	Stopped = 0,
	Active,
	Pause,
}
