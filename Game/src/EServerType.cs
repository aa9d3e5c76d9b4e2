/// <summary>
/// Which game server the connector talks to; on the live one the debug console is for authors only.
/// </summary>
public enum EServerType
{
	live,
	test,
}
