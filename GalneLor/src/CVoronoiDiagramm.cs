using System;
using System.Collections;
using System.Collections.Generic;


namespace GalneLor {
	public static class CVoronoiDiagramm {
		public static VoronoiGraph ComputeVoronoiGraph(IEnumerable<Vector2Df> Datapoints) {

			var pq = new BinaryPriorityQueue<VEvent>();
			var circleNodes = new Hashtable();
			VNode rootNode = null;
			VoronoiGraph retVal = new VoronoiGraph();

			//initial push of point-events
			foreach (var dp in Datapoints) {
				pq.Push(new VDataEvent(dp));
			}

			while (pq.Count > 0) {
				//get next event
				var vEvent = pq.Pop() as VEvent;
				VDataNode[] neighbours;

				//process event
				if (vEvent is VCircleEvent) {
					//circle-event-processing:

					var ce = vEvent as VCircleEvent;
					// The popped event stops being the pending event of its node whether or not it
					// is still valid.
					circleNodes.Remove(ce.NodeN);
					//remove event from queue
					if (!ce.Valid)
						continue;

					rootNode = VNode.ProcessCircleEvent(ce, rootNode, retVal, ce.GetLowestLevel(), out neighbours);
				} else {
					//data-event-processing:
					rootNode = VNode.ProcessDataEvent(vEvent.GetCenter(), rootNode, retVal, vEvent.GetLowestLevel(), out neighbours);
				}

				//check for new possible circle-events
				foreach (var newNeighbour in neighbours) {
					//delete existing circle-events with that neighbour
					// (normalerweise nur 1 in unserem fall des updatens, theoretisch ginge natürlich auch so etwas wie
					//    [1] --- [5] --- [0] --- [2] --- [4]
					//   läuft nach links und verschwindet dann hinter [1], anschließen läuft [0] nach, dann kommt ein event
					//   für [0] UND für [2] )
					if (circleNodes.ContainsKey(newNeighbour)) {
						((VCircleEvent)circleNodes[newNeighbour]).Valid = false;
						circleNodes.Remove(newNeighbour);
					}

					//push new event
					var ce = VNode.CircleCheckDataNode(newNeighbour, vEvent.GetLowestLevel());
					// A null result means the arcs around this node do not converge, so no event
					// is queued and the node keeps no pending entry.
					if (ce != null) {
						pq.Push(ce);
						circleNodes[newNeighbour] = ce;
					}
				}

				//check for all data-events, if their centers (happens during circle-event) lie in a circle of an unprocessed event
				if (vEvent is VDataEvent) {
					// A new site inside a pending circle means that circle is no longer empty; the
					// event is flagged invalid and skipped when popped, since the queue has no
					// removal.
					foreach (VCircleEvent e in circleNodes.Values) {
						if (e.IsInside(vEvent.GetCenter())) {
							e.Valid = false;
						}
					}
				}
			}

			// CleanUpTree runs only after the queue is empty.
			rootNode.CleanUpTree();
			
			foreach (var curEdge in retVal.Edges) {
				if (curEdge.Done)
					continue;

				// Edges still lacking a second vertex run off to infinity.
				if (curEdge.VVertexB.IsUnknown()) {
					curEdge.AddVertex(Vector2Ddbl.vInfinite);
					// For two sites at the same height, the swap leaves Left with the larger x.
					if (Math.Abs(curEdge.Left.y - curEdge.Right.y) < 1e-10 && curEdge.Left.x < curEdge.Right.x) {
						Vector2Ddbl vSwap = curEdge.Left;
						curEdge.Left = curEdge.Right;
						curEdge.Right = vSwap;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// get the highest parabolic interception of two datapoints on a sweepline
		/// from first to second datapoint (direction matters)
		/// </summary>
		/// <param name="v1"></param>
		/// <param name="v2"></param>
		/// <param name="ys"></param>
		/// <returns></returns>
		public static double ParabolicCut(Vector2Ddbl v1, Vector2Ddbl v2, double ys) {
			if (Math.Abs(v1.x-v2.x) < 1e-10 && Math.Abs(v1.y-v2.y) < 1e-10) {
				throw new Exception("Identical datapoints are not allowed!");
			}
			// Both sites on the sweep line: each parabola is a vertical ray, so the cut is midway
			// between them.
			if (Math.Abs(v1.y-ys) < 1e-10 && Math.Abs(v2.y-ys) < 1e-10) {
				return (v1.x + v2.x)/2.0;
			}
			//get x-Value of the parabola-parabola intersection
			//(http://de.wikipedia.org/wiki/Kegelschnitt#Schnittpunkte_zweier_Kegelschnitte bzw.
			// fokus: intersection of parabolas )
			if (Math.Abs(v1.y-ys) < 1e-10) {
				// A site on the sweep line has a vertical-ray parabola, so any cut lies at its own
				// x.
				return v1.x;
			}
			if (Math.Abs(v2.y-ys) < 1e-10) {
				return v2.x;
			}
			double a = 1.0/(2.0*(v1.y-ys));
			double b = 1.0/(2.0*(v2.y-ys));
			if (Math.Abs(a-b) < 1e-10) {
				return (v1.x + v2.x)/2.0;
			}
			// Two roots of the intersection of both parabolas with equal focus-to-directrix
			// distance; a and b are 1/(2*(y - ys)) for each site, so equal a and b were already
			// handled above, which keeps the leading divisor nonzero.
			double x = 0.5/(2.0*a-2.0*b) * (4.0*a*v1.x - 4.0*b*v2.x + 2.0*Math.Sqrt(-8.0*a*v1.x*b*v2.x - 2.0*a*v1.y + 2.0*a*v2.y + 4.0*a*b*v2.x*v2.x + 2.0*b*v1.y + 4.0*b*a*v1.x*v1.x - 2.0*b*v2.y));
			double x2 = 0.5/(2.0*a-2.0*b) * (4.0*a*v1.x - 4.0*b*v2.x - 2.0*Math.Sqrt(-8.0*a*v1.x*b*v2.x - 2.0*a*v1.y + 2.0*a*v2.y + 4.0*a*b*v2.x*v2.x + 2.0*b*v1.y + 4.0*b*a*v1.x*v1.x - 2.0*b*v2.y));
			// Rounding to 10 digits keeps numerical noise from flipping the order of two nearly
			// equal roots.
			x = Math.Round(x, 10);
			x2 = Math.Round(x2, 10);
			if (x > x2) {
				double xswap = x;
				x = x2;
				x2 = xswap;
			}

			// The higher site (larger y) takes the larger root and the other the smaller; equal
			// heights also reach here only if a and b differed, which cannot happen, so this
			// branch is for v1.y > v2.y in practice.
			if (v1.y >= v2.y)
				return x2; //v1==v2 is also allowed here
			return x;
		}
	}
}
