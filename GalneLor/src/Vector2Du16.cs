namespace GalneLor
{
	/// <summary>
	/// Column and row of a heightmap element.
	/// </summary>
	public class Vector2Du16
	{
		public ushort x;
		public ushort y;

		public Vector2Du16(ushort in_Col, ushort in_Row)
		{
			x = in_Col;
			y = in_Row;
		}
	}
}
