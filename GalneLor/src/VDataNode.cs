namespace GalneLor {
	/// <summary>
	/// An arc of the beach line: a leaf holding its site.
	/// </summary>
	public class VDataNode : VNode {
		public readonly Vector2Ddbl DataPoint;

		public VDataNode(Vector2Ddbl in_DataPoint) {
			DataPoint = in_DataPoint;
		}

		internal override VDataNode FirstDataNode() {
			return this;
		}

		internal override VDataNode LastDataNode() {
			return this;
		}

		public override void CleanUpTree() {
		}

		/// <summary>
		/// The breakpoint on the left of this arc: the nearest ancestor that has the arc in its
		/// right subtree; null for the leftmost arc.
		/// </summary>
		internal VEdgeNode LeftBreakpoint() {
			VNode node = this;
			while (node.m_Parent != null && node.m_Parent.LeftChild == node)
				node = node.m_Parent;
			return node.m_Parent;
		}

		/// <summary>
		/// The breakpoint on the right of this arc; null for the rightmost arc.
		/// </summary>
		internal VEdgeNode RightBreakpoint() {
			VNode node = this;
			while (node.m_Parent != null && node.m_Parent.RightChild == node)
				node = node.m_Parent;
			return node.m_Parent;
		}
	}
}
