namespace GalneLor
{
	/// <summary>
	/// Integer grid coordinate. Equal by value, so it can key a dictionary.
	/// </summary>
	public class Vector2Di
	{
		public int x;
		public int y;

		public Vector2Di()
		{
		}

		public Vector2Di(int in_X, int in_Y)
		{
			x = in_X;
			y = in_Y;
		}

		public Vector2Di(Vector2Di in_V)
		{
			x = in_V.x;
			y = in_V.y;
		}

		public override bool Equals(object obj)
		{
			Vector2Di other = obj as Vector2Di;
			return other != null && x == other.x && y == other.y;
		}

		public override int GetHashCode()
		{
			return unchecked(x * 397 ^ y);
		}
	}
}
