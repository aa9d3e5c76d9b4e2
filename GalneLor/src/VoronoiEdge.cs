using System;

namespace GalneLor {
	/// <summary>
	/// Part of the bisector of the sites Left and Right, from VVertexA to VVertexB. An end that
	/// runs off to infinity is Vector2Ddbl.vInfinite; a finite end always comes first, in
	/// VVertexA.
	/// <para>
	/// For an edge with an infinite end, Left and Right are ordered so that Left lies on the left
	/// of DirectionVector (in x-right, y-up axes): the sweep sets them from the breakpoint that
	/// runs off, and CVoronoiDiagramm swaps the pair for the edges of sites at the same height.
	/// </para>
	/// </summary>
	public class VoronoiEdge {
		public Vector2Ddbl Left;
		public Vector2Ddbl Right;
		Vector2Ddbl m_VertexA = Vector2Ddbl.vUnkown;
		Vector2Ddbl m_VertexB = Vector2Ddbl.vUnkown;

		public VoronoiEdge(Vector2Ddbl in_Left, Vector2Ddbl in_Right) {
			Left = in_Left;
			Right = in_Right;
		}

		public Vector2Ddbl VVertexA {
			get { return m_VertexA; }
		}

		public Vector2Ddbl VVertexB {
			get { return m_VertexB; }
		}

		/// <summary>
		/// Fills VVertexA first, then VVertexB.
		/// </summary>
		public void AddVertex(Vector2Ddbl in_Vertex) {
			if (m_VertexA.IsUnknown())
				m_VertexA = in_Vertex;
			else
				m_VertexB = in_Vertex;
		}

		/// <summary>
		/// Both ends are known.
		/// </summary>
		public bool Done {
			get { return !m_VertexB.IsUnknown(); }
		}

		public bool IsUndefined {
			get { return m_VertexA.IsUnknown(); }
		}

		/// <summary>
		/// The whole line: both ends at infinity.
		/// </summary>
		public bool IsInfinite {
			get { return m_VertexA == Vector2Ddbl.vInfinite && m_VertexB == Vector2Ddbl.vInfinite; }
		}

		public bool IsPartlyInfinite {
			get { return m_VertexA == Vector2Ddbl.vInfinite || m_VertexB == Vector2Ddbl.vInfinite; }
		}

		/// <summary>
		/// Both ends at (almost) the same point, as where four or more sites lie on one circle.
		/// An infinite or unknown end gives an infinite or NaN length, so such edges are never
		/// degenerate.
		/// </summary>
		public bool IsDegenerate {
			get { return (m_VertexB - m_VertexA).Length() < 1e-6; }
		}

		/// <summary>
		/// The midpoint of the sites for a whole line, otherwise VVertexA.
		/// </summary>
		public Vector2Ddbl FixedPoint {
			get {
				if (IsInfinite)
					return new Vector2Ddbl((Left.x + Right.x) / 2, (Left.y + Right.y) / 2);
				return m_VertexA;
			}
		}

		/// <summary>
		/// Unit vector along the edge towards its infinite end: Left - Right turned by -90°.
		/// </summary>
		public Vector2Ddbl DirectionVector {
			get {
				double dx = Left.y - Right.y;
				double dy = Right.x - Left.x;
				double len = Math.Sqrt(dx * dx + dy * dy);
				return new Vector2Ddbl(dx / len, dy / len);
			}
		}
	}
}
