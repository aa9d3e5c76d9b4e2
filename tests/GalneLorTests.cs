/*
 * Tests the GalneLor geometry library one piece at a time: Voronoi meshes that are built, edited
 * and queried by point, polygon area and centroid, a plane grid of objects, a Perlin heightmap,
 * four interpolants, line and circle intersections, an island shape and 2×2 rotation matrices. The
 * expected values are worked by hand from small inputs, and the mesh tests use the four sites A to
 * D. Tests that depend on GalneLorCommon's shared random generator reseed it first. RandomSites
 * gives a seeded set of spread-out points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor;
using Xunit;

/// <summary>
/// One test per job of GalneLor. The collection keeps the tests that reseed the shared generator
/// from running at the same time.
/// </summary>
[Collection("GalneLor shared random")]
public class GalneLorTests
{
	// Four sites in a 100×100 field: C above D in the middle, A and B on either side. Worked by
	// hand: the circle through A, C, D has its centre at (31.25, 50), and the one through B, C, D
	// at (68.75, 50). C and D share the edge between these two points, so A and B do not touch,
	// and the A–C bisector leaves (31.25, 50) for the top wall at (18.75, 0). Each cell has area
	// 2500.
	static readonly Vector2Df A = new Vector2Df(10, 50), B = new Vector2Df(90, 50), C = new Vector2Df(50, 40), D = new Vector2Df(50, 60);

	internal static float Area(CVoronoiSite in_Site)
	{
		// The area is signed: the L-shape test gets -3 for corners running counter-clockwise in
		// y-up axes, and the mesh test expects +2500, so a cell's corners come out the other way
		// round.
		return MFGeometry_Float.GetPolygonArea(in_Site.GetPoligonEnumerator());
	}

	static CVoronoiSite Site(CVoronoiMesh in_Mesh, Vector2Df in_Point)
	{
		// Matches by exact equality of the site point; A to D hold whole numbers, which floats
		// store exactly.
		return in_Mesh.FindSite(s => s.m_Point.Equals(in_Point));
	}

	static List<Vector2Df> Neighbours(CVoronoiMesh in_Mesh, Vector2Df in_Point)
	{
		var res = new List<Vector2Df>();
		Site(in_Mesh, in_Point).ForEachNeighbour(n => res.Add(n.m_Point));
		return res;
	}

	[Fact]
	public void Build_GivesOneCellPerSite_WithTheNeighboursAndCornersWorkedByHand()
	{
		var mesh = new CVoronoiMesh(100, 100);
		mesh.Build(CVoronoiDiagramm.ComputeVoronoiGraph(new List<Vector2Df> { A, B, C, D }));

		Assert.Equal(4, mesh.SiteCount);
		Assert.All(new[] { A, B, C, D }, p => Assert.Equal(2500, Area(Site(mesh, p)), 2));
		// Sorting both sides makes the check ignore the order in which ForEachNeighbour visits the
		// cells.
		Assert.Equal(new[] { A, B, D }.OrderBy(p => p), Neighbours(mesh, C).OrderBy(p => p));
		Assert.Equal(new[] { C, D }.OrderBy(p => p), Neighbours(mesh, A).OrderBy(p => p));

		var corners = new List<Vector2Df>();
		var en = Site(mesh, A).GetPoligonEnumerator();
		while (en.MoveNext())
			corners.Add(en.Current);
		// A's cell has the two field corners on the x = 0 wall, the points where the A–C and A–D
		// bisectors meet the walls, and the circumcentre of A, C and D where both bisectors meet.
		var expected = new[] { new Vector2Df(0, 0), new Vector2Df(0, 100), new Vector2Df(18.75f, 100), new Vector2Df(31.25f, 50), new Vector2Df(18.75f, 0) };
		Assert.Equal(expected.OrderBy(p => p), corners.OrderBy(p => p));
		// The circumcentre of B, C and D must exist as a mesh vertex too.
		Assert.NotNull(mesh.FindVertex(v => v.m_Point.Equals(new Vector2Df(68.75f, 50))));
	}

	[Fact]
	public void RemoveAddAndRebuild_KeepGetSiteByPointOnTheNearestSite()
	{
		var mesh = new CVoronoiMesh(100, 100);
		// Here the sites are added from raw points, without a ComputeVoronoiGraph step.
		mesh.AddSites(new List<Vector2Df> { A, B, C, D });
		var probe = new Vector2Df(50, 10);
		// The probe at (50, 10) is 30 from C, 50 from D and about 56.6 from A and B, so it lies in
		// C's cell.
		Assert.Same(Site(mesh, C), mesh.GetSiteByPoint(probe));
		// A point outside the 100×100 field belongs to no cell.
		Assert.Null(mesh.GetSiteByPoint(new Vector2Df(-10, -10)));

		// Without C, D is nearest to the probe (50 against 56.6), and A meets B above D.
		var siteC = Site(mesh, C);
		mesh.RemoveSites(new List<CVoronoiSite> { siteC });
		Assert.Equal(3, mesh.SiteCount);
		Assert.Same(Site(mesh, D), mesh.GetSiteByPoint(probe));
		Assert.Contains(B, Neighbours(mesh, A));

		// Re-adding the same site object must give back that object, not a copy, and it separates
		// A from B again.
		mesh.AddSites(new List<CVoronoiSite> { siteC });
		Assert.Same(siteC, mesh.GetSiteByPoint(probe));
		Assert.DoesNotContain(B, Neighbours(mesh, A));

		// Rebuild follows a site that was moved in place.
		siteC.m_Point = new Vector2Df(10, 10);
		mesh.Rebuild();
		// (5, 5) is about 7.1 from the moved C, far closer than any other site.
		Assert.Same(siteC, mesh.GetSiteByPoint(new Vector2Df(5, 5)));
		// (50, 90) is 30 from D, about 56.6 from A and B and about 89.4 from the moved C.
		Assert.Same(Site(mesh, D), mesh.GetSiteByPoint(new Vector2Df(50, 90)));
	}

	[Fact]
	public void PolygonCentroidAndArea_OfAnLShape()
	{
		// Three unit squares; counter-clockwise in y-up axes, so the signed area is negative.
		var l = new List<Vector2Df> { new Vector2Df(0, 0), new Vector2Df(2, 0), new Vector2Df(2, 1), new Vector2Df(1, 1), new Vector2Df(1, 2), new Vector2Df(0, 2) };
		Assert.Equal(-3, MFGeometry_Float.GetPolygonArea(l.GetEnumerator()), 5);
		Vector2Df centroid = MFGeometry_Float.GetPolygonCentroid(l.GetEnumerator());
		// The three squares have centres (0.5, 0.5), (1.5, 0.5) and (0.5, 1.5), whose mean is 2.5
		// / 3 on each axis.
		Assert.Equal(2.5f / 3, centroid.x, 5);
		Assert.Equal(2.5f / 3, centroid.y, 5);
	}

	[Fact]
	public void PlaneGrid_FindsEachObjectThroughTheCellsItsBoxCovers()
	{
		var grid = new CPlaneGrid(10, 10);
		int created = 0, destroyed = 0;
		// Counts cell creations, and counts every other event as a deletion.
		grid.CellEventHandler += (s, e) => { if (e.EventType == PlaneGridCellEventType.Create) created++; else destroyed++; };
		var box = new Rect2Df(15, 15, 25, 25);
		grid.AddObject("small", new Rect2Df(1, 1, 5, 5));
		grid.AddObject("big", box);

		// The counts fit 10-unit cells with each box given as left, top, right, bottom: small lies
		// in one cell and big, from 15 to 25, spans two cells each way, so 1 + 4 cells are made.
		Assert.Equal(5, created);
		Assert.Equal("big", grid.Find(new Rect2Df(21, 21, 22, 22), o => true));
		var seen = new List<object>();
		// big covers four cells yet must be reported only once, after small.
		grid.ForEach(new Rect2Df(0, 0, 30, 30), seen.Add);
		Assert.Equal(new object[] { "small", "big" }, seen);

		grid.DeleteObject("big", box);
		// Deleting big releases its four cells and leaves small's in place.
		Assert.Equal(4, destroyed);
		Assert.Null(grid.Find(new Rect2Df(21, 21, 22, 22), o => true));
	}

	class Owner : IHeightmapOwner
	{
		/// <summary>
		/// Fixed noise settings let two maps built from this owner be compared height for height.
		/// </summary>
		public int GetPerlinNoiseOctavesCount() { return 4; }
		public float GetPerlinNoisePersistence() { return 0.5f; }
		public float GetPerlinNoiseFrequency() { return 0.15f; }
		public float GetPerlinNoiseAmplitude() { return 1; }
		public float GetPerlinNoiseXFactor() { return 0.5f; }
		public float GetPerlinNoiseYFactor() { return 0.25f; }
	}

	static float[] Heights(CMFHeightmap in_Map)
	{
		var res = new List<float>();
		// Heights are read row by row, and GetHeight takes the column first.
		for (ushort row = 0; row < in_Map.GetRowCount(); ++row)
			for (ushort col = 0; col < in_Map.GetColCount(); ++col)
				res.Add(in_Map.GetHeight(col, row));
		return res.ToArray();
	}

	[Fact]
	public void Heightmap_FillsPerlinHeightsThatRepeatAndShiftOnEachRecalc()
	{
		var changes = new List<Rect2Du16>();
		var map = new CMFHeightmap(new Owner(), 16, 8, changes.Add);
		map.Init();
		map.RecalcPerlin();
		float[] first = Heights(map);

		// Init and the first RecalcPerlin each report one changed region, and the second region
		// covers the whole 16×8 map.
		Assert.Equal(2, changes.Count);
		Assert.Equal(new ushort[] { 0, 0, 16, 8 }, new[] { changes[1].left, changes[1].top, changes[1].right, changes[1].bottom });
		Assert.All(first, h => Assert.InRange(h, -1f, 1f));
		// More than 64 distinct values among the 128 cells rules out a flat map.
		Assert.True(first.Distinct().Count() > 64);

		var twin = new CMFHeightmap(new Owner(), 16, 8, r => { });
		twin.Init();
		twin.RecalcPerlin();
		// A second map with the same owner and size must get the same heights from its first
		// RecalcPerlin.
		Assert.Equal(first, Heights(twin));

		map.RecalcPerlin();
		// Recalculating the same map again must give different heights.
		Assert.NotEqual(first, Heights(map));
	}

	[Fact]
	public void Interpolants_PassThroughTheTable_AndKeepAStraightLineStraight()
	{
		// On the line y = 2x + 1 every method must give 6 at 2.5, and on y = x² every method must
		// pass through all six table points; the Hermite maker takes an extra 0.0.
		var line = Enumerable.Range(0, 6).Select(i => new Vector2Ddbl(i, 2 * i + 1)).ToList();
		var curve = Enumerable.Range(0, 6).Select(i => new Vector2Ddbl(i, i * i)).ToList();
		Func<List<Vector2Ddbl>, MFInterpolant>[] makers =
		{
			MFInterpolation.CreateLinearInterpolant,
			t => MFInterpolation.CreateHermiteInterpolant(t, 0.0),
			MFInterpolation.CreateCubicSplineInterpolant,
			MFInterpolation.CreateAkimaInterpolant,
		};
		foreach (var make in makers)
		{
			Assert.Equal(6, make(line).GetInterpolation(2.5), 9);
			MFInterpolant onCurve = make(curve);
			Assert.All(curve, p => Assert.Equal(p.y, onCurve.GetInterpolation(p.x), 9));
		}

		// A parabola is its own cubic spline, whatever the spacing of the table.
		var uneven = new[] { 0.0, 1, 3, 4, 7 }.Select(x => new Vector2Ddbl(x, x * x)).ToList();
		// 5.5 lies in the last interval, between 4 and 7, where 5.5² = 30.25.
		Assert.Equal(30.25, MFInterpolation.CreateCubicSplineInterpolant(uneven).GetInterpolation(5.5), 9);
	}

	[Fact]
	public void Lines_CrossWhereBothHold_AndParallelOnesNot()
	{
		Vector2Ddbl crossD;
		// The line through (0, 0) and (1, 1) and the line through (0, 2) and (1, 1) meet at (1,
		// 1).
		Assert.True(MFGeometry_Double.GetIntersectionPoint(new Vector2Ddbl(0, 0), new Vector2Ddbl(1, 1), new Vector2Ddbl(0, 2), new Vector2Ddbl(1, 1), out crossD));
		Assert.Equal(new Vector2Ddbl(1, 1), crossD);
		// y = x and y = x + 1 are parallel, so both the double and the float versions return
		// false.
		Assert.False(MFGeometry_Double.GetIntersectionPoint(new Vector2Ddbl(0, 0), new Vector2Ddbl(1, 1), new Vector2Ddbl(0, 1), new Vector2Ddbl(1, 2), out crossD));
		Vector2Df crossF;
		Assert.False(MFGeometry_Float.GetIntersectionPoint(new Vector2Df(0, 0), new Vector2Df(1, 1), new Vector2Df(0, 1), new Vector2Df(1, 2), out crossF));

		float x;
		Assert.True(MFGeometry_Float.GetIntersectionPointHor(new Vector2Df(0, 0), new Vector2Df(2, 2), new Vector2Df(5, 1), 3, out x));
		Assert.Equal(3, x);
	}

	[Fact]
	public void HarmonicRandomBoolean_CentreIsLand_CornerIsSea_SameSeedSameShape()
	{
		var island = new CHarmonicRandomBoolean(100, 100);
		island.OriginInCenter();
		// Samples a 10×10 grid every 10 units, row by row, as a string of # for land and . for
		// sea.
		Func<string> shape = () => string.Concat(Enumerable.Range(0, 100).Select(i => island.IsLandShape(i % 10 * 10, i / 10 * 10) ? '#' : '.'));

		GalneLorCommon.SetRandomSeed(3);
		Assert.True(island.IsLandShape(50, 50));
		Assert.False(island.IsLandShape(100, 100));
		string first = shape();
		// After reseeding, the same two probe calls are repeated before shape(), so the generator
		// is used in the same order both times.
		GalneLorCommon.SetRandomSeed(3);
		island.IsLandShape(50, 50);
		island.IsLandShape(100, 100);
		Assert.Equal(first, shape());
	}

	[Fact]
	public void Circle_IntersectsASegmentAtItsFirstCrossing()
	{
		var circle = new Circle2Df(0, 0, 1);
		Assert.True(circle.Intersect(new Vector2Df(-2, 0), new Vector2Df(2, 0)));
		Assert.False(circle.Intersect(new Vector2Df(-2, 2), new Vector2Df(2, 2)));
		float t = 1;
		// t goes in as 1 and comes back as the fraction along the segment at the first crossing: x
		// = -1 is 1 of the 4 units from (-2, 0), so t is 0.25.
		Assert.True(circle.GetIntersect(new Vector2Df(-2, 0), new Vector2Df(2, 0), ref t));
		Assert.Equal(0.25f, t, 5);
		// A point on the circle counts as inside.
		Assert.True(circle.IsInside(new Vector2Df(0, 1)));
	}

	[Fact]
	public void Matrix_RotationsCompose()
	{
		var quarter = new Matrix2x2f();
		quarter.SetRotation((float)(Math.PI / 2));
		// A quarter turn takes forward to (0, 1) and up to (-1, 0).
		Assert.Equal(1, quarter.forward.y, 5);
		Assert.Equal(-1, quarter.up.x, 5);
		// Two quarter turns make a half turn, with cos π = -1 on the diagonal and sin π = 0 off
		// it.
		Matrix2x2f half = quarter * quarter;
		Assert.Equal(-1, half.m11, 5);
		Assert.Equal(-1, half.m22, 5);
		Assert.Equal(0, half.m12, 5);
	}

	/// <summary>
	/// The game's start: seeded points at least 6 apart.
	/// </summary>
	internal static List<Vector2Df> RandomSites(int in_Seed, int in_Count, int in_Width, int in_Height)
	{
		// Reseeding first makes the same seed give the same points.
		GalneLorCommon.SetRandomSeed(in_Seed);
		var points = new List<Vector2Df>();
		for (int i = 0; i < in_Count; ++i)
		{
			float x = GalneLorCommon.GetRandom().Next(in_Width);
			float y = GalneLorCommon.GetRandom().Next(in_Height);
			// 36 is 6 squared, so a draw closer than 6 to a kept point is dropped and the list may
			// hold fewer than in_Count points; the coordinates are whole numbers below the width
			// and height.
			if (!points.Exists(p => Vector2Df.DistancePow2(p, x, y) < 36))
				points.Add(new Vector2Df(x, y));
		}
		return points;
	}
}
