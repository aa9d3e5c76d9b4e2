/*
 * Byte-backed walls numbered 0 to 3, with Last equal to 4.
 */
namespace GalneLor
{
	public enum RectWall : byte
	{
		Left = 0,
		Top,
		Right,
		Bottom,
		Last,
	}
}
