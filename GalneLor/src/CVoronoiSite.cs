/*
 * Keeps a site point with the vertices around it, a bounding rectangle grown from those vertices
 * and a list of neighbouring sites without duplicates. Vertices arrive in any order through
 * AddVertex, and SetVerticesAsPolygon sorts them once by angle around the point so they can be
 * walked as a polygon. GetPoligonEnumerator and IsPntInRgn run that sort before reading the
 * vertices, and Reset empties both lists and clears both flags so the site can be filled again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

namespace GalneLor
{
	public class CVoronoiSite : IComparable<CVoronoiSite>
	{
		private List<CVoronoiSite> m_Neighbours = new List<CVoronoiSite>();
		public List<CVoronoiVertex> m_Vertices = new List<CVoronoiVertex>();
		public Vector2Df m_Point;
		public  Rect2Df m_Bound = new Rect2Df();
		public byte m_WaveNumber; //temporal variable for calculating the distance to map border
		public Object m_CustomData;
		private bool m_bVerticesAsPoligon = false;
		private bool m_bPolygonCorrupted = false;

		public bool VerticesAsPoligon
		{
			get
			{
				return m_bVerticesAsPoligon;
			}
		}

		public bool IsCorrupted
		{
			get
			{
				// Also true when fewer than three vertices are held, even if no sort has run yet.
				return m_bPolygonCorrupted || m_Vertices.Count < 3;
			}
		}

		public CVoronoiSite(CVoronoiMesh in_Owner, Vector2Df in_Point)
		{
			 m_Point = new Vector2Df(in_Point);
		}

		public Vector2Df GetPoint()
		{
			return m_Point;
		}

		public int CompareTo(CVoronoiSite other)
		{
			return GetPoint().CompareTo(other.GetPoint());
		}

		public CVoronoiSite FindNeighbour(Predicate<CVoronoiSite> match)
		{
			return m_Neighbours.Find(match);
		}

		public void ForEachNeighbour(Action<CVoronoiSite> action)
		{
			m_Neighbours.ForEach(action);
		}

		public IEnumerable<CVoronoiSite> WhereNeighbours(Func<CVoronoiSite, bool> predicate)
		{
			return m_Neighbours.Where(predicate);
		}

		public void Reset()
		{
			m_bVerticesAsPoligon = false;
			m_bPolygonCorrupted = false;

			m_Neighbours.Clear();
			m_Vertices.Clear();
		}

		public void AddNeighbour(CVoronoiSite in_Site)
		{
			// Self-links and repeats are skipped, so each neighbour is stored once.
			if (in_Site == this)
			{
				return;
			}

			if (false == m_Neighbours.Contains(in_Site))
			{
				m_Neighbours.Add(in_Site);
			}
		}

		public void AddVertex(CVoronoiVertex in_Vertex)
		{
			if (false == m_Vertices.Contains(in_Vertex))
			{
				m_Vertices.Add(in_Vertex);
				m_Bound.Update(in_Vertex.m_Point);
			}
		}

		public void SetVerticesAsPolygon()
		{
			// Once sorted, later calls return at once, so vertices added afterwards stay unsorted
			// at the end until Reset.
			if (m_bVerticesAsPoligon)
			{
				return;
			}

			// The sorted flag stays false here, so each later call checks the count again.
			if (m_Vertices.Count < 3)
			{
				m_bPolygonCorrupted = true;
				return;
			}

			var sortedList = new KeyValuePair<double, CVoronoiVertex>[m_Vertices.Count];

			for (int i = 0; i != m_Vertices.Count; i++)
			{
				// sort vertices by their angle around the site point
				var dP = m_Vertices[i].m_Point - m_Point;
				// Atan2 with x first gives the angle from the +y axis toward +x, from -pi to pi;
				// ascending order walks around the point.
				double angle = Math.Atan2(dP.x, dP.y);
				sortedList[i] = new KeyValuePair<double, CVoronoiVertex>(angle, m_Vertices[i]);
			}

			Array.Sort(sortedList, (a, b) => a.Key.CompareTo(b.Key));

			for (int i = 0; i != m_Vertices.Count; i++)
			{
				m_Vertices[i] = sortedList[i].Value;
			}

			m_bVerticesAsPoligon = true;
		}

		class CSitePoligonEnumerator : IEnumerator<Vector2Df>
		{
			CVoronoiSite m_Owner;
			int m_EnumIndex = -1;

			public CSitePoligonEnumerator(CVoronoiSite in_Owner)
			{
				m_Owner = in_Owner;
			}

			public Vector2Df Current
			{
				get
				{
					return m_Owner.m_Vertices[m_EnumIndex].m_Point;
				}
			}

			public void Dispose()
			{

			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}

			}

			public bool MoveNext()
			{
				++m_EnumIndex;
				return m_EnumIndex < m_Owner.m_Vertices.Count;
			}

			public void Reset()
			{
				m_EnumIndex = -1;
			}
		}

		/// <summary>
		/// Sorting first yields angular order; with under three vertices, insertion order is kept.
		/// </summary>
		public IEnumerator<Vector2Df> GetPoligonEnumerator()
		{
			SetVerticesAsPolygon();
			return new CSitePoligonEnumerator(this);
		}

		public bool IsPntInRgn(Vector2Df in_Pnt)
		{
			// Quick bounding-rectangle rejection, with a 1e-06 tolerance, before the polygon test.
			if (false == m_Bound.Contains(in_Pnt, 1e-06f))
			{
				return false;
			}

			return MFGeometry_Float.IsPntInPolygon(GetPoligonEnumerator(), in_Pnt);
		}
		
		/// <summary>
		/// Passes each consecutive pair, closing pair first: for A, B, C it calls (C, A), (A, B),
		/// (B, C). Last() throws on an empty list.
		/// </summary>
		public void EnumerateTriangle(Action<CVoronoiVertex, CVoronoiVertex> in_Action)
		{
			var prev = m_Vertices.Last();
            m_Vertices.ForEach(v =>
            {
                in_Action(prev, v);
                prev = v;
            });
        }

		public static bool IsCommonVertexPresent(CVoronoiSite in_S1, CVoronoiSite in_S2)
		{
            return in_S1.m_Vertices.Exists(s => in_S2.m_Vertices.Contains(s));
        }

		public static int GetCommonVertexCount(CVoronoiSite in_S1, CVoronoiSite in_S2)
		{
			return in_S1.m_Vertices.Count(s => in_S2.m_Vertices.Contains(s));
		}
	}
}
