namespace GalneLor
{
	/// <summary>
	/// Oriented box: centre, half sizes along its own axes, and the axes as the rows of
	/// m_Orientation (forward, up).
	/// </summary>
	public class OBB2D
	{
		public Vector2Df m_vOrigin;
		public Vector2Df m_vHalfSize;
		public Matrix2x2f m_Orientation;

		public Vector2Df GetOrigin()
		{
			return m_vOrigin;
		}

		public Vector2Df GetHalfSizes()
		{
			return m_vHalfSize;
		}

		public Matrix2x2f GetOrientation()
		{
			return m_Orientation;
		}
	}
}
