namespace GalneLor
{
	/// <summary>
	/// Range of heightmap columns and rows.
	/// </summary>
	public class Rect2Du16
	{
		public ushort left;
		public ushort top;
		public ushort right;
		public ushort bottom;

		public Rect2Du16(ushort in_Left, ushort in_Top, ushort in_Right, ushort in_Bottom)
		{
			left = in_Left;
			top = in_Top;
			right = in_Right;
			bottom = in_Bottom;
		}
	}
}
