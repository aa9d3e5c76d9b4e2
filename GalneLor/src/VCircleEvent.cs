namespace GalneLor {
	/// <summary>
	/// The arc NodeN shrinks to nothing when the sweep reaches the bottom of the circle through
	/// its site and its two neighbours' sites; the centre is then a Voronoi vertex.
	/// </summary>
	public class VCircleEvent : VEvent {
		public VDataNode NodeN;
		public bool Valid = true;
		readonly Vector2Ddbl m_Center;
		readonly double m_Radius;

		/// <summary>
		/// The radius is the largest distance from the centre to the three sites, so that none of
		/// them counts as inside however the centre was rounded.
		/// </summary>
		public VCircleEvent(VDataNode in_Node, Vector2Ddbl in_Center, Vector2Ddbl in_Left, Vector2Ddbl in_Right) {
			NodeN = in_Node;
			m_Center = in_Center;
			double r = (in_Node.DataPoint - in_Center).Length();
			double rl = (in_Left - in_Center).Length();
			double rr = (in_Right - in_Center).Length();
			m_Radius = r > rl ? (r > rr ? r : rr) : (rl > rr ? rl : rr);
		}

		public override Vector2Ddbl GetCenter() {
			return m_Center;
		}

		public override double GetLowestLevel() {
			return m_Center.y + m_Radius;
		}

		/// <summary>
		/// Strictly inside: a point on the circle, or within a relative 1e-9 of it, is not.
		/// </summary>
		public bool IsInside(Vector2Ddbl in_Point) {
			return (in_Point - m_Center).Length() < m_Radius * (1 - 1e-9);
		}
	}
}
