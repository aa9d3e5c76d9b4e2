/*
 * Names three ways of changing height, for callers to choose between.
 */
namespace GalneLor
{
	public enum EChangeHeightType
	{
		AddFlat,
		AddLinear,
		Set,
	}
}
