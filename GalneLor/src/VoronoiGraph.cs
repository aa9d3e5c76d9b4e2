using System.Collections.Generic;

namespace GalneLor {
	/// <summary>
	/// Result of the sweep: the Voronoi edges. Edges are only ever added, and a HashSet without
	/// removals enumerates in insertion order, so the mesh built from it, down to the order of
	/// its sites and so the colours drawn for them, is the same in every run.
	/// </summary>
	public class VoronoiGraph {
		public HashSet<VoronoiEdge> Edges = new HashSet<VoronoiEdge>();
	}
}
