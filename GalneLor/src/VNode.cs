using System;

namespace GalneLor {
	/// <summary>
	/// A node of the beach line of Fortune's sweep, which runs towards larger y. The beach line is
	/// a binary tree: the leaves (VDataNode) are its parabolic arcs from left to right, and each
	/// inner node (VEdgeNode) is the breakpoint between the last arc of its left subtree and the
	/// first arc of its right subtree, which traces a Voronoi edge as the sweep moves on.
	/// </summary>
	public abstract class VNode {
		internal VEdgeNode m_Parent;

		/// <summary>
		/// The leftmost arc of this subtree.
		/// </summary>
		internal abstract VDataNode FirstDataNode();

		/// <summary>
		/// The rightmost arc of this subtree.
		/// </summary>
		internal abstract VDataNode LastDataNode();

		/// <summary>
		/// Ends the sweep: each breakpoint still in the tree runs off to infinity, so its edge gets
		/// an infinite end, and the edge's sites are ordered as the breakpoint's arcs, which puts
		/// Left on the left of the direction the breakpoint moves in.
		/// </summary>
		public abstract void CleanUpTree();

		/// <summary>
		/// Adds the arc of the site in_Point, which lies on the sweep line (in_ys = its y). The
		/// arc above it is split in two with the new arc between them, and both breakpoints trace
		/// the new edge, in opposite directions. Returns the new root; the split pieces are the
		/// arcs whose circle events must be checked again.
		/// </summary>
		public static VNode ProcessDataEvent(Vector2Ddbl in_Point, VNode in_Root, VoronoiGraph io_Graph, double in_ys, out VDataNode[] out_CircleCheckList) {
			VDataNode newArc = new VDataNode(in_Point);
			if (in_Root == null) {
				out_CircleCheckList = new VDataNode[0];
				return newArc;
			}

			VDataNode arc = FindDataNode(in_Root, in_Point.x, in_ys);
			VEdgeNode parent = arc.m_Parent;
			VoronoiEdge edge = new VoronoiEdge(arc.DataPoint, in_Point);
			io_Graph.Edges.Add(edge);

			VNode subTree;
			if (Math.Abs(arc.DataPoint.y - in_ys) < 1e-10) {
				// The arc above lies on the sweep line too, which happens only while all sites so
				// far have the same y: the arcs are vertical rays, so the two sites just sit side
				// by side, and their single breakpoint traces the vertical bisector.
				if (arc.DataPoint.x < in_Point.x)
					subTree = new VEdgeNode(edge, arc, newArc);
				else
					subTree = new VEdgeNode(edge, newArc, arc);
				out_CircleCheckList = new VDataNode[] { arc, newArc };
			} else {
				// The old node stays as the left piece, so the caller drops its pending circle
				// event, which the split has made false.
				VDataNode rightArc = new VDataNode(arc.DataPoint);
				subTree = new VEdgeNode(edge, arc, new VEdgeNode(edge, newArc, rightArc));
				out_CircleCheckList = new VDataNode[] { arc, rightArc };
			}
			return Attach(in_Root, parent, arc, subTree);
		}

		/// <summary>
		/// Removes the arc that shrank to nothing. Its two breakpoints meet at the circle centre,
		/// which ends both their edges there and starts the edge between the arcs on either side.
		/// The sweep position is not needed. Returns the new root; the two neighbour arcs must be
		/// checked again.
		/// </summary>
		public static VNode ProcessCircleEvent(VCircleEvent in_Event, VNode in_Root, VoronoiGraph io_Graph, double in_ys, out VDataNode[] out_CircleCheckList) {
			VDataNode arc = in_Event.NodeN;
			VEdgeNode leftBreak = arc.LeftBreakpoint();
			VEdgeNode rightBreak = arc.RightBreakpoint();
			VDataNode leftArc = leftBreak.LeftChild.LastDataNode();
			VDataNode rightArc = rightBreak.RightChild.FirstDataNode();

			Vector2Ddbl vertex = in_Event.GetCenter();
			leftBreak.Edge.AddVertex(vertex);
			rightBreak.Edge.AddVertex(vertex);
			VoronoiEdge edge = new VoronoiEdge(leftArc.DataPoint, rightArc.DataPoint);
			edge.AddVertex(vertex);
			io_Graph.Edges.Add(edge);

			// The arc's parent is one of its two breakpoints: the arc's sibling takes the parent's
			// place. The other breakpoint, an ancestor, then lies between the two neighbour arcs
			// and traces the new edge.
			VEdgeNode parent = arc.m_Parent;
			VNode sibling = parent.LeftChild == arc ? parent.RightChild : parent.LeftChild;
			VEdgeNode other = parent == leftBreak ? rightBreak : leftBreak;
			other.Edge = edge;

			out_CircleCheckList = new VDataNode[] { leftArc, rightArc };
			return Attach(in_Root, parent.m_Parent, parent, sibling);
		}

		/// <summary>
		/// The circle event of the arc, or null when its two breakpoints never meet. They meet
		/// exactly when the sites of the left neighbour, the arc and the right neighbour turn
		/// counter-clockwise (x right, y up). Collinear sites, or two neighbours that are pieces of
		/// one arc, never do. Where they meet the sweep is never behind in_ys, so it is not
		/// checked.
		/// </summary>
		public static VCircleEvent CircleCheckDataNode(VDataNode in_Node, double in_ys) {
			VEdgeNode leftBreak = in_Node.LeftBreakpoint();
			VEdgeNode rightBreak = in_Node.RightBreakpoint();
			if (leftBreak == null || rightBreak == null)
				return null;

			Vector2Ddbl left = leftBreak.LeftChild.LastDataNode().DataPoint;
			Vector2Ddbl right = rightBreak.RightChild.FirstDataNode().DataPoint;
			if (MFGeometry_Double.GetCCWSegments(left, in_Node.DataPoint, right, false) != 1)
				return null;

			Vector2Ddbl center = MFGeometry_Double.CircumCircleCenter(left, in_Node.DataPoint, right);
			return new VCircleEvent(in_Node, center, left, right);
		}

		/// <summary>
		/// The arc above x on the sweep line at in_ys.
		/// </summary>
		static VDataNode FindDataNode(VNode in_Root, double in_x, double in_ys) {
			VNode node = in_Root;
			VEdgeNode edgeNode;
			while ((edgeNode = node as VEdgeNode) != null) {
				node = in_x < edgeNode.Cut(in_ys) ? edgeNode.LeftChild : edgeNode.RightChild;
			}
			return (VDataNode)node;
		}

		/// <summary>
		/// Puts in_New where in_Old hung under in_Parent, or makes it the root.
		/// </summary>
		static VNode Attach(VNode in_Root, VEdgeNode in_Parent, VNode in_Old, VNode in_New) {
			if (in_Parent == null) {
				in_New.m_Parent = null;
				return in_New;
			}
			if (in_Parent.LeftChild == in_Old)
				in_Parent.LeftChild = in_New;
			else
				in_Parent.RightChild = in_New;
			return in_Root;
		}
	}
}
