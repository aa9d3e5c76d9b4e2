/// <summary>
/// Three kinds of condition, valued zero to two in the order listed.
/// </summary>
public enum EConditionType
{
	TotalResult,
	StarCount,
	PrevLevelComplete,
}
