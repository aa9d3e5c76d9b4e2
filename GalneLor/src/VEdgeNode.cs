namespace GalneLor {
	/// <summary>
	/// A breakpoint of the beach line, between the last arc of the left subtree and the first arc
	/// of the right subtree. It moves along Edge as the sweep goes on.
	/// </summary>
	internal class VEdgeNode : VNode {
		public VoronoiEdge Edge;
		VNode m_LeftChild;
		VNode m_RightChild;

		public VEdgeNode(VoronoiEdge in_Edge, VNode in_Left, VNode in_Right) {
			Edge = in_Edge;
			LeftChild = in_Left;
			RightChild = in_Right;
		}

		public VNode LeftChild {
			get { return m_LeftChild; }
			set {
				m_LeftChild = value;
				value.m_Parent = this;
			}
		}

		public VNode RightChild {
			get { return m_RightChild; }
			set {
				m_RightChild = value;
				value.m_Parent = this;
			}
		}

		internal override VDataNode FirstDataNode() {
			return m_LeftChild.FirstDataNode();
		}

		internal override VDataNode LastDataNode() {
			return m_RightChild.LastDataNode();
		}

		/// <summary>
		/// The x of the breakpoint when the sweep line is at in_ys.
		/// </summary>
		public double Cut(double in_ys) {
			return CVoronoiDiagramm.ParabolicCut(m_LeftChild.LastDataNode().DataPoint, m_RightChild.FirstDataNode().DataPoint, in_ys);
		}

		public override void CleanUpTree() {
			Edge.AddVertex(Vector2Ddbl.vInfinite);
			Edge.Left = m_LeftChild.LastDataNode().DataPoint;
			Edge.Right = m_RightChild.FirstDataNode().DataPoint;
			m_LeftChild.CleanUpTree();
			m_RightChild.CleanUpTree();
		}
	}
}
