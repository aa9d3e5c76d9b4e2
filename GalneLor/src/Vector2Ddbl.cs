using System;

namespace GalneLor
{
	/// <summary>
	/// 2D double vector, the type the Voronoi sweep works in. A class, since null stands for "no
	/// point"; == and != compare by value and accept null.
	/// </summary>
	public class Vector2Ddbl
	{
		public double x;
		public double y;

		/// <summary>
		/// Marks a point not known yet (NaN, NaN).
		/// </summary>
		public static readonly Vector2Ddbl vUnkown = new Vector2Ddbl(double.NaN, double.NaN);

		/// <summary>
		/// Marks the far end of an edge that runs off to infinity.
		/// </summary>
		public static readonly Vector2Ddbl vInfinite = new Vector2Ddbl(double.PositiveInfinity, double.PositiveInfinity);

		public Vector2Ddbl(double in_X, double in_Y)
		{
			x = in_X;
			y = in_Y;
		}

		public double Length()
		{
			return Math.Sqrt(x * x + y * y);
		}

		/// <summary>
		/// Exact for a point that came from a Vector2Df, so sites survive float, double, float.
		/// </summary>
		public Vector2Df GetVector2Df()
		{
			return new Vector2Df((float)x, (float)y);
		}

		public bool IsUnknown()
		{
			return double.IsNaN(x) || double.IsNaN(y);
		}

		/// <summary>
		/// A finite point: neither unknown nor infinite.
		/// </summary>
		public bool IsDefined()
		{
			return double.IsFinite(x) && double.IsFinite(y);
		}

		public static Vector2Ddbl GetPointAlongRay(Vector2Ddbl in_From, Vector2Ddbl in_Dir, double in_T)
		{
			return new Vector2Ddbl(in_From.x + in_Dir.x * in_T, in_From.y + in_Dir.y * in_T);
		}

		public bool Equals(Vector2Ddbl other)
		{
			return (object)other != null && x == other.x && y == other.y;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Vector2Ddbl);
		}

		public override int GetHashCode()
		{
			return unchecked(x.GetHashCode() * 397 ^ y.GetHashCode());
		}

		public static Vector2Ddbl operator -(Vector2Ddbl in_V1, Vector2Ddbl in_V2)
		{
			return new Vector2Ddbl(in_V1.x - in_V2.x, in_V1.y - in_V2.y);
		}

		public static bool operator ==(Vector2Ddbl in_V1, Vector2Ddbl in_V2)
		{
			return Equals(in_V1, in_V2);
		}

		public static bool operator !=(Vector2Ddbl in_V1, Vector2Ddbl in_V2)
		{
			return !Equals(in_V1, in_V2);
		}
	}
}
