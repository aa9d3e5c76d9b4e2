/*
 * Keeps a set of site points inside a rectangle and turns their Voronoi diagram into a linked mesh
 * of sites, vertices and segments. Rebuild resets derived data, runs
 * CVoronoiDiagramm.ComputeVoronoiGraph on the site points and passes the graph to Build. Build
 * clips each edge to the rectangle, merges nearby endpoints through a spatial grid, and links
 * sites to vertices and to each other. It then adds the four corners and joins every vertex on the
 * rectangle's walls into one ring of border segments. The enumeration and lookup methods read the
 * lists Build filled; CVoronoiVertexSegment is the stored link between two vertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor
{
	public class CVoronoiMesh
	{
        /// <summary>
        /// Vertices closer than this are merged into one by FindVertexByPoint; the test compares
        /// squared distance against 36.
        /// </summary>
        public const float m_fThresholdOfProximity = 6;
		/// <summary>
		/// Clip rectangle with its corner at the origin and the constructor's width and height;
		/// edges are cut to it and its corners become border vertices.
		/// </summary>
		Rect2Df m_Rect;
		List<CVoronoiSite> m_Sites = new List<CVoronoiSite>();
		List<CVoronoiVertex> m_Vertices = new List<CVoronoiVertex>();
		List<CVoronoiSite> m_CornerSites = new List<CVoronoiSite>();
		List<CVoronoiVertex> m_BorderVertices = new List<CVoronoiVertex>();
		List<CVoronoiVertexSegment> m_VertexSegments = new List<CVoronoiVertexSegment>();
        /// <summary>
        /// Stamped on sites by EnumerateUniqPairSites to mark them visited without clearing flags;
        /// being a byte, it wraps to 0 after 255 increments.
        /// </summary>
        byte m_WaveNumber;

        /// <summary>
        /// Scratch lists cleared before each use, so their contents are only meaningful until the
        /// next CutByMapEdge or Build step.
        /// </summary>
        List<Pair<RectWall, Vector2Ddbl>> m_IntersectPoints = new List<Pair<RectWall, Vector2Ddbl>>();
        List<Pair<RectWall, Vector2Df>> m_ClippedPoints = new List<Pair<RectWall, Vector2Df>>();

        public CVoronoiMesh(float in_Width, float in_Height)
        {   
            m_Rect = new Rect2Df(0,0,in_Width, in_Height);
        }

        /// <summary>
        /// Drops the sites as well as the derived data, but does not rebuild; the mesh is empty
        /// afterwards.
        /// </summary>
        public void Clear()
        {
            m_Sites.Clear();
            ClearSupportData();
	    }

        /// <summary>
        /// Clears only what Build produces and keeps m_Sites, so Rebuild can regenerate the mesh
        /// from the same points.
        /// </summary>
        void ClearSupportData()
        {
            m_Vertices.Clear();
            m_CornerSites.Clear();
            m_BorderVertices.Clear();
            m_VertexSegments.Clear();
        }

        public bool IsEmpty()
        {
            return m_Sites.Count == 0;
        }

        public int SiteCount
        {
            get
            {
                return m_Sites.Count;
            }
        }

        public CVoronoiSite GetSite(int index)
        {
            return m_Sites[index];
        }

        /// <summary>
        /// Linear search by exact Equals on the point; with in_bCreate set, a point that matches no
        /// site becomes a new site appended to m_Sites.
        /// </summary>
        private CVoronoiSite FindSiteByPoint(Vector2Df in_Point, bool in_bCreate)
        {
			CVoronoiSite res = m_Sites.Find(s => s.m_Point.Equals(in_Point));
            if (in_bCreate && res == null)
            {
                res = new CVoronoiSite(this, in_Point);
                m_Sites.Add(res);
            }
            return res;
		}

        /// <summary>
        /// Queries the grid around the point and accepts a vertex whose squared distance is under
        /// 36. Example: an existing vertex at (10,10) and a query at (13,14) give 9+16=25, so it is
        /// reused; a query at (17,10) gives 49 and creates a new vertex. That vertex is registered
        /// in the grid with a zero-size rect so later queries can find it.
        /// </summary>
        private CVoronoiVertex FindVertexByPoint(Vector2Df in_Point, CPlaneGrid in_Grid, bool in_bCreate)
        {
            Rect2Df rect = new Rect2Df(in_Point, m_fThresholdOfProximity*2);

            var vertex = in_Grid.Find(rect, o =>
            {
                CVoronoiVertex vert = o as CVoronoiVertex;
                if (vert != null)
                {
                    return Vector2Df.DistancePow2(vert.m_Point, in_Point) < m_fThresholdOfProximity*m_fThresholdOfProximity;
                }
                return false;
            });
            CVoronoiVertex res = vertex as CVoronoiVertex;
            if (in_bCreate && res == null)
            {
                res = new CVoronoiVertex(this, in_Point);
                m_Vertices.Add(res);
                rect = new Rect2Df(res.m_Point, 0);
                in_Grid.AddObject(res, rect);
            }
            return res;
        }

        void SetLink(CVoronoiVertex in_Vert, CVoronoiSite in_LeftSite, CVoronoiSite in_RightSite)
        {
            in_Vert.AddSite(in_LeftSite);

            in_Vert.AddSite(in_RightSite);
            in_LeftSite.AddVertex(in_Vert);
            in_RightSite.AddVertex(in_Vert);
        }

        void SetLink(CVoronoiVertex in_Vert, CVoronoiSite in_Site)
        {
            in_Vert.AddSite(in_Site);
            in_Site.AddVertex(in_Vert);
        }

        /// <summary>
        /// Parameterises the edge as vFrom + t*vSegDir: a finite edge uses A to B with t in [0,1],
        /// a ray uses t from 0 upward, and a fully infinite edge allows any t. Two or more wall
        /// hits are all output with their walls. With one hit, the endpoint lying inside is added
        /// tagged RectWall.Last. With none, an edge lying inside yields its endpoints tagged Last.
        /// </summary>
        void CutByMapEdge(VoronoiEdge edge, List<Pair<RectWall, Vector2Df>> out_IntersectPoints)
        {
            double fMinT = 0, fMaxT = 1;
            Vector2Ddbl vFrom, vSegDir;

            vFrom = edge.FixedPoint;
            vSegDir = Vector2Ddbl.vUnkown;
            if (!edge.IsPartlyInfinite)
            {
                vSegDir = edge.VVertexB - edge.VVertexA;
            }
            else
            {
                vSegDir = edge.DirectionVector;

                fMaxT = double.MaxValue;
                if (edge.IsInfinite)
                {
                    fMinT = double.MinValue;
                }
            }

            m_IntersectPoints.Clear();
            MFGeometry_Double.GetIntersectRayRect(vFrom, vSegDir, m_Rect, fMinT, fMaxT, m_IntersectPoints);

            if (m_IntersectPoints.Count >= 2)
            {
                m_IntersectPoints.ForEach(pd =>
                    {
                        out_IntersectPoints.Add(new Pair<RectWall, Vector2Df>(pd.Item1, pd.Item2.GetVector2Df()));
                    }
                    );
            }
            else
                if (m_IntersectPoints.Count == 1)
                {
                    out_IntersectPoints.Add(new Pair<RectWall, Vector2Df>(m_IntersectPoints[0].Item1, m_IntersectPoints[0].Item2.GetVector2Df()));

                    // One hit means one end lies inside; the fixed point is preferred, otherwise
                    // VVertexB is used when it is defined.
                    if (m_Rect.Contains(vFrom, 1e-6f))
                    {
                        out_IntersectPoints.Add(new Pair<RectWall, Vector2Df>(RectWall.Last, vFrom.GetVector2Df()));
                    }
                    else if (edge.VVertexB.IsDefined())
                    {
                        out_IntersectPoints.Add(new Pair<RectWall, Vector2Df>(RectWall.Last, edge.VVertexB.GetVector2Df()));
                    }
                }
                else
                {
                    if (m_Rect.Contains(vFrom, 1e-6f))
                    {
                        out_IntersectPoints.Add(new Pair<RectWall, Vector2Df>(RectWall.Last, vFrom.GetVector2Df()));

                        if (edge.VVertexB.IsDefined())
                        {
                            out_IntersectPoints.Add(new Pair<RectWall, Vector2Df>(RectWall.Last, edge.VVertexB.GetVector2Df()));
                        }
                    }
                }
        }

        #region BORDER_VERTEX
        /// <summary>
        /// Maps a wall vertex to a distance along the perimeter, starting at the origin corner
        /// along Top. For a 100x50 rect: Right at y=20 gives 120, Bottom at x=30 gives
        /// 100+50+70=220, Left at y=10 gives 200+50+40=290. Any other wall value throws.
        /// </summary>
        float GetBorderDist(Pair<RectWall, CVoronoiVertex> in_BorderVertex)
        {
            switch (in_BorderVertex.Item1)
            {
                case RectWall.Top:
                    return in_BorderVertex.Item2.m_Point.x;
                case RectWall.Right:
                    return m_Rect.width + in_BorderVertex.Item2.m_Point.y;
                case RectWall.Bottom:
                    return m_Rect.width + m_Rect.height + (m_Rect.width - in_BorderVertex.Item2.m_Point.x);
                case RectWall.Left:
                    return 2 * m_Rect.width + m_Rect.height + (m_Rect.height - in_BorderVertex.Item2.m_Point.y);
                default:
                    throw new ArgumentOutOfRangeException("Vertex doesn't lie on the bound wall.");
            }
        }

        /// <summary>
        /// Insertion keeping the list ascending by perimeter distance; FindIndex seeks a strictly
        /// greater value, so equal distances go after existing entries.
        /// </summary>
        void AddToBorderList(List<Pair<RectWall, CVoronoiVertex>> io_lstBorderVertex, Pair<RectWall, CVoronoiVertex> in_NewBorderVertex)
        {
            float fBD = GetBorderDist(in_NewBorderVertex);
            int i = io_lstBorderVertex.FindIndex(v =>
            {
                return GetBorderDist(v) > fBD;
            });
            if (i == -1)
            {
                io_lstBorderVertex.Add(in_NewBorderVertex);
                return;
            }
            io_lstBorderVertex.Insert(i, in_NewBorderVertex);
        }

        /// <summary>
        /// Slot i holds the site closest to corner i and its squared distance. A site already
        /// stored in any slot returns at once and is not compared against the other corners.
        /// </summary>
        void CheckCornerSite(List<Pair<CVoronoiSite, float>> io_lstNearestCornerSites, CVoronoiSite in_Site)
        {
            int idx = io_lstNearestCornerSites.FindIndex(c => c.Item1 == in_Site);
            if (idx != -1)
            {
                return;
            }
            for (byte i = 0; i < 4; i++)
            {
                float fDist = Vector2Df.DistancePow2(in_Site.m_Point, m_Rect.GetCorner(i));
                if (fDist < io_lstNearestCornerSites[i].Item2)
                {
                    io_lstNearestCornerSites[i] = new Pair<CVoronoiSite, float>(in_Site, fDist);
                }
            }
        }
        #endregion

        /// <summary>
        /// Links both vertices to both sites; when they differ, it also records the segment and
        /// adds it to each vertex's neighbour segments.
        /// </summary>
        void SetNeighbours(CVoronoiVertex in_V1, CVoronoiVertex in_V2, CVoronoiSite in_LeftSite, CVoronoiSite in_RightSite)
        {
            SetLink(in_V1, in_LeftSite, in_RightSite);
            SetLink(in_V2, in_LeftSite, in_RightSite);
            // An edge shorter than the merge threshold has both ends at one vertex and no segment.
            if (in_V1 == in_V2)
                return;
            var vs = new CVoronoiVertexSegment(in_V1, in_V2, in_LeftSite, in_RightSite);
            m_VertexSegments.Add(vs);

            in_V1.AddNeighbourSegment(vs);
            in_V2.AddNeighbourSegment(vs);
        }

        /// <summary>
        /// Singly linked chain of points along one edge, which InsertPointInLink can subdivide in
        /// place.
        /// </summary>
        private class CLinkedPoint
        {
            public Vector2Df m_Point;
            public CLinkedPoint m_Next;
            public CLinkedPoint(Vector2Df in_Point, CLinkedPoint in_Next)
            {
                m_Point = in_Point;
                m_Next = in_Next;
            }
            /// <summary>
            /// integriert zufällig seitlich versetzte Punkte in lange Segmente
            /// </summary>
            public static void InsertPointInLink(CLinkedPoint in_Start)
            {
                // The value returned by Normalize is used as the segment length; segments shorter
                // than 80 are left alone.
                Vector2Df dir = in_Start.m_Next.m_Point - in_Start.m_Point;
                float linelength = dir.Normalize();
                if (linelength < 80)
                {
                    return;
                }
                // Next(-1, 1) excludes its upper bound and returns -1 or 0, so mapping 0 to 1
                // picks either side.
                var side = GalneLorCommon.GetRandom().Next(-1, 1);
                if(side == 0)
                    side = 1;
                Vector2Df leftDir = new Vector2Df( - dir.y, dir.x);
                // Offsets the midpoint sideways by 15% of the length. Example: (0,0) to (100,0)
                // gives (50, ±15); each half is about 52.2 long, below 80, so the recursion stops
                // there.
                Vector2Df newPoint = in_Start.m_Point + 0.5f * linelength * dir + side * 0.15f * linelength * leftDir;
                CLinkedPoint np = new CLinkedPoint(newPoint, in_Start.m_Next);
                in_Start.m_Next = np;
                InsertPointInLink(in_Start);
                InsertPointInLink(np);
            }
        }

        /// <summary>
        /// Turns a chain of points into merged vertices linked to both sites, with a segment
        /// between each pair of consecutive distinct vertices; returns the first and last vertices
        /// of the chain.
        /// </summary>
        Pair<CVoronoiVertex, CVoronoiVertex> SetNeighbours(Vector2Df in_V1, Vector2Df in_V2, 
            CVoronoiSite in_LeftSite, CVoronoiSite in_RightSite, bool in_InsertPoints, CPlaneGrid in_Grid
            )
        {
            CLinkedPoint start = new CLinkedPoint(in_V1, new CLinkedPoint(in_V2, null));
            if (in_InsertPoints)
            {
                CLinkedPoint.InsertPointInLink(start);
            }

            Pair<CVoronoiVertex, CVoronoiVertex> ret = new Pair<CVoronoiVertex, CVoronoiVertex>();
            CVoronoiVertex prev = null;
            for (CLinkedPoint it = start; it != null; it = it.m_Next)
            {
                CVoronoiVertex vert = FindVertexByPoint(it.m_Point, in_Grid, true);
                SetLink(vert, in_LeftSite, in_RightSite);
                if (prev != null)
                {
                    if (prev != vert)
                    {
                        CVoronoiVertexSegment vs = new CVoronoiVertexSegment(prev, vert, in_LeftSite, in_RightSite);
                        m_VertexSegments.Add(vs);
                        vert.AddNeighbourSegment(vs);
                        prev.AddNeighbourSegment(vs);
                    }
                }
                else
                {
                    ret.Item1 = vert;
                }

                prev = vert;
                if (it.m_Next == null)
                {
                    ret.Item2 = vert;
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Border segments get a null left site and, as right site, the site GetCommonSite returns
        /// for the two vertices.
        /// </summary>
        void SetNeighboursForBorder(CVoronoiVertex in_V1, CVoronoiVertex in_V2)
        {
            CVoronoiSite site = CVoronoiVertex.GetCommonSite(in_V1, in_V2);
            CVoronoiVertexSegment vs = new CVoronoiVertexSegment(in_V1, in_V2, null, site);
            m_VertexSegments.Add(vs);


            in_V1.AddNeighbourSegment(vs);
            in_V2.AddNeighbourSegment(vs);
        }

        #region BUILD DIAGRAMM
        /// <summary>
        /// Removes sites by reference, then rebuilds the whole mesh.
        /// </summary>
        public void RemoveSites(List<CVoronoiSite> removed)
        {
	        m_Sites.RemoveAll(site => removed.Contains(site));
	        Rebuild();
        }

        /// <summary>
        /// Each point becomes a new site without a duplicate check; a point identical to another
        /// site can make ParabolicCut throw during the rebuild.
        /// </summary>
        public void AddSites(List<Vector2Df> points)
        {
	        foreach (var p in points)
		        m_Sites.Add(new CVoronoiSite(this, p));
	        Rebuild();
        }

        public void AddSites(List<CVoronoiSite> sites)
        {
	        m_Sites.AddRange(sites);
	        Rebuild();
        }

        /// <summary>
        /// Resets each site's vertex list, state and bound before rebuilding. Points are copied in
        /// m_Sites order, and with no sites the graph is not computed, so the mesh stays cleared.
        /// </summary>
        public void Rebuild()
        {
	        ClearSupportData();
            foreach (CVoronoiSite s in m_Sites)
	        {
		        s.m_Vertices.Clear();
		        s.Reset();
		        s.m_Bound.SetNotDefined();
	        }

	        var dps = new Vector2Df[m_Sites.Count];
	        for (int i = 0, maxi = dps.Length; i != maxi; ++i)
		        dps[i] = m_Sites[i].m_Point;
	        if (dps.Length != 0) 
                Build(CVoronoiDiagramm.ComputeVoronoiGraph(dps));
        }

        /// <summary>
        /// A graph with no edges returns before any corner or border data is made. Otherwise each
        /// defined edge links its two sites as neighbours and updates the corner candidates. A
        /// degenerate edge inside the rect gives one vertex, and any other edge clipped to exactly
        /// two points becomes a segment whose wall endpoints join the border list. Corners and the
        /// border ring are added after all edges.
        /// </summary>
        public void Build(VoronoiGraph in_Graph)
        {
	        if (in_Graph.Edges.Count == 0)
		        return;

            List<Pair<RectWall, CVoronoiVertex>> lstBorderVertex = new List<Pair<RectWall, CVoronoiVertex>>();
            List<Pair<CVoronoiSite, float>> lstNearestCornerSites = new List<Pair<CVoronoiSite, float>>();
            for (int j = 0; j < 4; j++)
            {
                lstNearestCornerSites.Add(new Pair<CVoronoiSite, float>(null, float.MaxValue));
            }
            // Spatial grid local to this build, used only to merge nearby vertices through
            // FindVertexByPoint.
            CPlaneGrid grid = new CPlaneGrid(m_Rect.width / 20, m_Rect.height / 20);
	        foreach (var edge in in_Graph.Edges)
	        {
                if (edge.IsUndefined)
			        {
				        continue;
			        }

			        var left = FindSiteByPoint(edge.Left.GetVector2Df(), true);
			        var right = FindSiteByPoint(edge.Right.GetVector2Df(), true);
                    left.AddNeighbour(right);
                    right.AddNeighbour(left);

                    // Candidates are updated before clipping, so sites whose edge lies wholly
                    // outside the rect still compete for corners.
                    CheckCornerSite(lstNearestCornerSites, right);
                    CheckCornerSite(lstNearestCornerSites, left);

			        if (edge.IsDegenerate)
			        {
				        if (m_Rect.Contains(edge.VVertexA, 1e-6f))
				        {
                            //Seit also nur ein punkt auf dem Bereich und wir aktzeptieren ihn als brekpoint, auch wenn er innerhalb des Bereichs ist
							var vert = FindVertexByPoint(edge.VVertexA.GetVector2Df(), grid, true);
							SetLink(vert, left, right);
						}
					}
					else
					{
						m_ClippedPoints.Clear();
						CutByMapEdge(edge, m_ClippedPoints);

                        if (m_ClippedPoints.Count == 2)
						{
                            bool bInsPnt = false;
                            Pair<CVoronoiVertex, CVoronoiVertex> new_vert;
                            if (bInsPnt)
                            {
                                 new_vert = SetNeighbours(m_ClippedPoints[0].Item2, m_ClippedPoints[1].Item2, left, right, bInsPnt, grid);
                            }
                            else
                            {
                                var v1 = FindVertexByPoint(m_ClippedPoints[0].Item2, grid, true);
                                var v2 = FindVertexByPoint(m_ClippedPoints[1].Item2, grid, true);
                                SetNeighbours(v1, v2, left, right);
                                new_vert = new Pair<CVoronoiVertex, CVoronoiVertex>(v1, v2);
                            }
                            // Endpoints tagged RectWall.Last lie inside the rect and stay out of
                            // the border ring.
                            if (m_ClippedPoints[0].Item1 != RectWall.Last)
							{
                                var bv1 = new Pair<RectWall, CVoronoiVertex>(m_ClippedPoints[0].Item1, new_vert.Item1);
                                AddToBorderList(lstBorderVertex, bv1);
							}
                            if (m_ClippedPoints[1].Item1 != RectWall.Last)
							{
                                var bv2 = new Pair<RectWall, CVoronoiVertex>(m_ClippedPoints[1].Item1, new_vert.Item2);
                                AddToBorderList(lstBorderVertex, bv2);
							}
						}
					}
        }
            
            // Corner sites are stored in corner index order, one slot per corner.
            lstNearestCornerSites.ForEach(p => m_CornerSites.Add(p.Item1));

            //Этап 3: Генерация данных для границы карты
            for (byte i = 0; i < 4; i++)
            {
                // Each corner becomes a vertex linked only to its nearest site and enters the
                // border list under wall (RectWall)i, which sets its perimeter position.
                var vert = FindVertexByPoint(m_Rect.GetCorner(i), grid, true);
                SetLink(vert, lstNearestCornerSites[i].Item1);
                var bv = new Pair<RectWall, CVoronoiVertex>((RectWall)i, vert);
                AddToBorderList(lstBorderVertex, bv);
            }

            // Starting from the entry with the largest perimeter distance makes the first segment
            // close the ring back to the smallest; that vertex is therefore at both ends of
            // m_BorderVertices.
            CVoronoiVertex prev = lstBorderVertex.Last().Item2;
            m_BorderVertices.Add(prev);
            lstBorderVertex.ForEach(bv =>
                {
                    SetNeighboursForBorder(prev, bv.Item2);
                    prev = bv.Item2;
                    m_BorderVertices.Add(prev);
                });

            // Called last, once every site has all its vertices linked.
            m_Sites.ForEach(s => s.SetVerticesAsPolygon());
        }
        #endregion

        /// <summary>
        /// Breadth-first walk from m_Sites[0] over neighbour links; only sites reachable from it
        /// are visited, and a new wave number marks them without a reset pass.
        /// </summary>
        public void EnumerateUniqPairSites(Action<CVoronoiSite, CVoronoiSite> in_Action)
        {
	        if (m_Sites.Count == 0)
		        return;

            m_WaveNumber++;
            CVoronoiSite site = m_Sites[0];

            Queue<CVoronoiSite> Q = new Queue<CVoronoiSite>();
            site.m_WaveNumber = m_WaveNumber;
            Q.Enqueue(site);
            while (Q.Count > 0)
            {
                CVoronoiSite current = Q.Dequeue();
                current.ForEachNeighbour(n =>
                    {
                        // Neighbour links are added both ways, so reporting only when the current site
                        // compares greater yields each pair once.
                        if (current.GetPoint().CompareTo(n.GetPoint()) > 0)
                        {
                            in_Action(current, n);
                        }
                        if (n.m_WaveNumber != m_WaveNumber)
                        {
                            n.m_WaveNumber = m_WaveNumber;
                            Q.Enqueue(n);
                        }
                    }
              );
            }
        }

        /// <summary>
        /// One call per stored segment, border segments included, in creation order.
        /// </summary>
        public void EnumerateUniqPairVertices(Action<CVoronoiVertex, CVoronoiVertex> in_Action)
        {
            m_VertexSegments.ForEach(s =>
                    {
                        in_Action(s.m_Vert1, s.m_Vert2);
                    }
                );
        }

        /// <summary>
        /// One call per site and vertex link, so a vertex shared by three sites is reported three
        /// times.
        /// </summary>
        public void EnumerateSitesVertices(Action<CVoronoiSite, CVoronoiVertex> in_Action)
        {
            m_Sites.ForEach(s =>
            {
                s.m_Vertices.ForEach(v =>
                    {
                        in_Action(s, v);
                    }
                );
            });
        }

		public enum EEnumerateSitesType
		{
			None,
			SimpleEnumerate,
			PrevDist,
		}

		EEnumerateSitesType m_CurrentEnumerateSitesType;
		public EEnumerateSitesType CurrentEnumerateSitesType
		{
			get { return m_CurrentEnumerateSitesType; }
		}

		/// <param name="in_Action">Action for processing points</param>
        public void ForEachSites(Action<CVoronoiSite> in_Action)
        {
            m_Sites.ForEach(s =>
                {
                    in_Action(s);
                }
            );
        }

        public CVoronoiSite FindSite(Predicate<CVoronoiSite> predicate)
        {
            return m_Sites.Find(predicate);
        }

        public void ForEachVertices(Action<CVoronoiVertex> in_Action)
        {
            m_Vertices.ForEach(s =>
            {
                in_Action(s);
            }
            );
        }

        public CVoronoiVertex FindVertex(Predicate<CVoronoiVertex> predicate)
        {
            return m_Vertices.Find(predicate);
        }

        public void ForEachCornerSites(Action<CVoronoiSite> in_Action)
        {
            m_CornerSites.ForEach(s =>
            {
                in_Action(s);
            }
            );
        }

        public void ForEachBorderVertices(Action<CVoronoiVertex> in_Action)
        {
            m_BorderVertices.ForEach(s =>
            {
                in_Action(s);
            }
            );
        }

		/// <summary>
		/// Returns the first site whose IsPntInRgn accepts the point, or null when none does.
		/// </summary>
		public CVoronoiSite GetSiteByPoint(Vector2Df in_Point)
		{
			return m_Sites.Find(s =>
					{
						return s.IsPntInRgn(in_Point);
					});
		}

        /// <summary>
        /// Value stamped on the sites reached by the most recent EnumerateUniqPairSites.
        /// </summary>
        public byte WaveNumber
        {
            get {
                return m_WaveNumber;
            }
        }

        /// <summary>
        /// Deferred query: the predicate runs during enumeration against m_Vertices as it is then,
        /// and rebuilding while iterating changes the list under the List enumerator, which throws.
        /// </summary>
        public IEnumerable<CVoronoiVertex> SelectVertices(Func<CVoronoiVertex, bool> predicate)
        {
            return from vert in m_Vertices where predicate(vert) select vert;
        }
    }

    /// <summary>
    /// Undirected link between two mesh vertices with the sites on either side; border segments
    /// have no left site.
    /// </summary>
    public class CVoronoiVertexSegment
    {
        /// <summary>
        /// Две вершины, которые соединяет сегмент
        /// </summary>
        public CVoronoiVertex m_Vert1;
        public CVoronoiVertex m_Vert2;
        CVoronoiSite m_LeftSite;
        CVoronoiSite m_RightSite;
        /// <summary>
        /// Not read or written in this code; holds whatever a caller stores.
        /// </summary>
        public object m_CustomData;

        public CVoronoiVertexSegment(CVoronoiVertex in_Vert1, CVoronoiVertex in_Vert2, CVoronoiSite in_LeftSite, CVoronoiSite in_RightSite)
        {
            m_Vert1 = in_Vert1;
            m_Vert2 = in_Vert2;
            m_LeftSite = in_LeftSite;
            m_RightSite = in_RightSite;
        }

        /// <summary>
        /// Returns the other end; any vertex other than m_Vert1, even one not on this segment, gets
        /// m_Vert1.
        /// </summary>
        public CVoronoiVertex GetNeighbour(CVoronoiVertex in_V)
        {
            return in_V == m_Vert1 ? m_Vert2 : m_Vert1;
        }
    }
}
