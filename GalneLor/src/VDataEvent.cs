namespace GalneLor {
	/// <summary>
	/// The sweep reaches a site. The point is kept exactly, as a double copy of the float.
	/// </summary>
	public class VDataEvent : VEvent {
		readonly Vector2Ddbl m_Point;

		public VDataEvent(Vector2Df in_Point) {
			m_Point = new Vector2Ddbl(in_Point.x, in_Point.y);
		}

		public override Vector2Ddbl GetCenter() {
			return m_Point;
		}

		public override double GetLowestLevel() {
			return m_Point.y;
		}
	}
}
