/// <summary>
/// Phases timed by CMeasure; First must stay 0 and Last at the end, as CMeasure indexes a list by them.
/// </summary>
public enum EMeasureName
{
	First = 0,
	Last,
}
