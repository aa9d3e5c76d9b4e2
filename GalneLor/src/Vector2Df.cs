using System;

namespace GalneLor
{
	/// <summary>
	/// Mutable 2D float vector. Equals, the hash and the order go by value, so a copy made with
	/// the copy constructor equals its source and hashes the same; == compares identity.
	/// </summary>
	public class Vector2Df : IComparable<Vector2Df>
	{
		public float x;
		public float y;

		/// <summary>
		/// Marks an unknown point (NaN, NaN).
		/// </summary>
		public static readonly Vector2Df vUnkown = new Vector2Df(float.NaN, float.NaN);

		public Vector2Df()
		{
		}

		public Vector2Df(float in_X, float in_Y)
		{
			x = in_X;
			y = in_Y;
		}

		public Vector2Df(Vector2Df in_V)
		{
			x = in_V.x;
			y = in_V.y;
		}

		/// <summary>
		/// 0 is x; any other index is y.
		/// </summary>
		public float this[int i]
		{
			get
			{
				return i == 0 ? x : y;
			}
			set
			{
				if (i == 0)
					x = value;
				else
					y = value;
			}
		}

		public float Length()
		{
			return (float)Math.Sqrt(LengthSq());
		}

		public float LengthSq()
		{
			return x * x + y * y;
		}

		/// <summary>
		/// Scales to unit length in place and returns the length it had before. A zero vector is
		/// left as it is.
		/// </summary>
		public float Normalize()
		{
			float fLength = Length();
			if (fLength > 0)
			{
				x /= fLength;
				y /= fLength;
			}
			return fLength;
		}

		public void zero()
		{
			x = 0;
			y = 0;
		}

		public void Multiply(float in_f)
		{
			x *= in_f;
			y *= in_f;
		}

		/// <summary>
		/// Rounds both coordinates in place to whole numbers, halves to even.
		/// </summary>
		public void Round()
		{
			x = (float)Math.Round(x);
			y = (float)Math.Round(y);
		}

		/// <summary>
		/// Orders by x, then by y.
		/// </summary>
		public int CompareTo(Vector2Df other)
		{
			int res = x.CompareTo(other.x);
			return res != 0 ? res : y.CompareTo(other.y);
		}

		public bool Equals(Vector2Df other)
		{
			return other != null && x == other.x && y == other.y;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Vector2Df);
		}

		public override int GetHashCode()
		{
			// float.GetHashCode depends on the value alone, so the hash is the same in every run.
			return unchecked(x.GetHashCode() * 397 ^ y.GetHashCode());
		}

		public override string ToString()
		{
			return string.Format("({0}, {1})", x, y);
		}

		public static float Dot(Vector2Df in_V1, Vector2Df in_V2)
		{
			return in_V1.x * in_V2.x + in_V1.y * in_V2.y;
		}

		public static float DistancePow2(Vector2Df in_V1, Vector2Df in_V2)
		{
			return DistancePow2(in_V1, in_V2.x, in_V2.y);
		}

		public static float DistancePow2(Vector2Df in_V, float in_X, float in_Y)
		{
			float dx = in_V.x - in_X;
			float dy = in_V.y - in_Y;
			return dx * dx + dy * dy;
		}

		public static Vector2Df GetPointAlongRay(Vector2Df in_From, Vector2Df in_Dir, double in_T)
		{
			return new Vector2Df((float)(in_From.x + in_Dir.x * in_T), (float)(in_From.y + in_Dir.y * in_T));
		}

		public static Vector2Df operator +(Vector2Df in_V1, Vector2Df in_V2)
		{
			return new Vector2Df(in_V1.x + in_V2.x, in_V1.y + in_V2.y);
		}

		public static Vector2Df operator -(Vector2Df in_V1, Vector2Df in_V2)
		{
			return new Vector2Df(in_V1.x - in_V2.x, in_V1.y - in_V2.y);
		}

		public static Vector2Df operator *(float in_f, Vector2Df in_V)
		{
			return new Vector2Df(in_f * in_V.x, in_f * in_V.y);
		}
	}
}
