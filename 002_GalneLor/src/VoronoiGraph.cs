using System.Collections.Generic;

namespace GalneLor {
	/// <summary>
	/// Result of the sweep: the Voronoi edges. Edges are only ever added, so the set enumerates
	/// them in the order the sweep made them, the same in every run.
	/// </summary>
	public class VoronoiGraph {
		public HashSet<VoronoiEdge> Edges = new HashSet<VoronoiEdge>();
	}
}
