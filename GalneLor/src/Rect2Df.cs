using System;

namespace GalneLor
{
	/// <summary>
	/// Axis-aligned float rectangle; top is the smaller y. A rectangle made without bounds is
	/// empty ("not defined"): it contains nothing, and the first Update takes exactly the given
	/// point or box.
	/// </summary>
	public class Rect2Df
	{
		float m_Left;
		float m_Top;
		float m_Right;
		float m_Bottom;

		public float left
		{
			get { return m_Left; }
		}

		public float top
		{
			get { return m_Top; }
		}

		public float right
		{
			get { return m_Right; }
		}

		public float bottom
		{
			get { return m_Bottom; }
		}

		public float width
		{
			get { return m_Right - m_Left; }
		}

		public float height
		{
			get { return m_Bottom - m_Top; }
		}

		public Rect2Df()
		{
			SetNotDefined();
		}

		public Rect2Df(float in_Left, float in_Top, float in_Right, float in_Bottom)
		{
			m_Left = in_Left;
			m_Top = in_Top;
			m_Right = in_Right;
			m_Bottom = in_Bottom;
		}

		/// <summary>
		/// A square of side in_Size centred on the point.
		/// </summary>
		public Rect2Df(Vector2Df in_Center, float in_Size)
		{
			float fHalf = in_Size / 2;
			m_Left = in_Center.x - fHalf;
			m_Top = in_Center.y - fHalf;
			m_Right = in_Center.x + fHalf;
			m_Bottom = in_Center.y + fHalf;
		}

		/// <summary>
		/// Inverted infinite bounds: every Contains fails and every min/max in Update replaces
		/// them.
		/// </summary>
		public void SetNotDefined()
		{
			m_Left = float.PositiveInfinity;
			m_Top = float.PositiveInfinity;
			m_Right = float.NegativeInfinity;
			m_Bottom = float.NegativeInfinity;
		}

		/// <summary>
		/// Grows to the union with in_Rect.
		/// </summary>
		public void Update(Rect2Df in_Rect)
		{
			m_Left = Math.Min(m_Left, in_Rect.m_Left);
			m_Top = Math.Min(m_Top, in_Rect.m_Top);
			m_Right = Math.Max(m_Right, in_Rect.m_Right);
			m_Bottom = Math.Max(m_Bottom, in_Rect.m_Bottom);
		}

		/// <summary>
		/// Grows to include the point.
		/// </summary>
		public void Update(Vector2Df in_Point)
		{
			m_Left = Math.Min(m_Left, in_Point.x);
			m_Top = Math.Min(m_Top, in_Point.y);
			m_Right = Math.Max(m_Right, in_Point.x);
			m_Bottom = Math.Max(m_Bottom, in_Point.y);
		}

		/// <summary>
		/// Inclusive: points on the edge, or up to in_Eps outside it, count.
		/// </summary>
		public bool Contains(Vector2Df in_Point, float in_Eps)
		{
			return Contains(in_Point.x, in_Point.y, in_Eps);
		}

		/// <summary>
		/// The same test for a double point, which is not rounded to float first.
		/// </summary>
		public bool Contains(Vector2Ddbl in_Point, float in_Eps)
		{
			return Contains(in_Point.x, in_Point.y, in_Eps);
		}

		/// <summary>
		/// Works in double: in float, 600 + 1e-6 is 600 again, and the tolerance would be lost.
		/// </summary>
		bool Contains(double in_X, double in_Y, double in_Eps)
		{
			return in_X >= m_Left - in_Eps && in_X <= m_Right + in_Eps
				&& in_Y >= m_Top - in_Eps && in_Y <= m_Bottom + in_Eps;
		}

		/// <summary>
		/// Corner i lies on wall (RectWall)i: 0 is left-top, 1 right-top, 2 right-bottom,
		/// 3 left-bottom.
		/// </summary>
		public Vector2Df GetCorner(byte in_Index)
		{
			switch (in_Index)
			{
				case 0:
					return new Vector2Df(m_Left, m_Top);
				case 1:
					return new Vector2Df(m_Right, m_Top);
				case 2:
					return new Vector2Df(m_Right, m_Bottom);
				default:
					return new Vector2Df(m_Left, m_Bottom);
			}
		}

		/// <summary>
		/// The centre.
		/// </summary>
		public Vector2Df GetOrigin()
		{
			return new Vector2Df((m_Left + m_Right) / 2, (m_Top + m_Bottom) / 2);
		}
	}
}
