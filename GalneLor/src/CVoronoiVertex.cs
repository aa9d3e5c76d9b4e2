/*
 * Holds a point with the segments that link it to other vertices and a list of the sites that
 * share it, kept without duplicates. Neighbour vertices are never stored directly: each lookup
 * asks a segment for GetNeighbour(this). The static GetCommonSite finds a site shared by two
 * vertices.
 */
namespace GalneLor
{
	using System.Collections.Generic;
	using System;
	using System.Linq;

	public class CVoronoiVertex : IComparable<CVoronoiVertex>
	{
		private List<CVoronoiVertexSegment> m_Neighbours = new List<CVoronoiVertexSegment>();
		private List<CVoronoiSite> m_Sites = new List<CVoronoiSite>();

		public Vector2Df m_Point;
		public byte m_WaveNumber; //temporal variable for calculating the distance to map border
		public Object m_CustomData;

		public CVoronoiVertex(CVoronoiMesh in_Owner, Vector2Df in_Point)
		{
			m_Point = new Vector2Df(in_Point);
		}

		public Vector2Df GetPoint()
		{
			return m_Point;
		}

		public int CompareTo(CVoronoiVertex other)
		{
			return GetPoint().CompareTo(other.GetPoint());
		}

		public void AddNeighbourSegment(CVoronoiVertexSegment in_VertexSegment)
		{
			// Unlike AddSite, this does not skip segments already added.
			m_Neighbours.Add(in_VertexSegment);
		}

		public bool IsNeighbour(CVoronoiVertex in_Vertex)
		{
			return m_Neighbours.Find(seg => seg.GetNeighbour(this) == in_Vertex) != null;
		}

		public void AddSite(CVoronoiSite in_Site)
		{
			if (false == m_Sites.Contains(in_Site))
			{
				m_Sites.Add(in_Site);
			}
		}

		/// <summary>
		/// Returns null when no segment's neighbour matches.
		/// </summary>
		public CVoronoiVertex FindNeighbour(Predicate<CVoronoiVertex> match)
		{
			var segment = m_Neighbours.Find(s => match(s.GetNeighbour(this)));

			if (segment == null)
			{
				return null;
			}

			return segment.GetNeighbour(this);
		}

		public void ForEachNeighbour(Action<CVoronoiVertex> action)
		{
			m_Neighbours.ForEach(s => action(s.GetNeighbour(this)));
		}

		public bool ContainsSite(CVoronoiSite in_Site)
		{
			return m_Sites.Contains(in_Site);
		}

		public bool AllSites(Func<CVoronoiSite, bool> predicate)
		{
			return m_Sites.All(predicate);
		}
		
		public bool AnySite(Func<CVoronoiSite, bool> predicate)
        {
			return m_Sites.Any(predicate);
		}

		public int GetSiteCount()
		{
			return m_Sites.Count;
		}

		/// <summary>
		/// The index must be below GetSiteCount(); the list indexer throws otherwise.
		/// </summary>
		public CVoronoiSite GetSiteByIndex(int in_Index)
		{
			return m_Sites[in_Index];
		}

		/// <summary>
		/// Returns the first site of in_V1 that in_V2 also holds, or null.
		/// </summary>
		public static CVoronoiSite GetCommonSite(CVoronoiVertex in_V1, CVoronoiVertex in_V2)
		{
			return in_V1.m_Sites.Find(s => in_V2.m_Sites.Contains(s));
		}
	}
}
