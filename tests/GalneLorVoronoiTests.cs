using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor;
using Xunit;

/// <summary>
/// The rules the Voronoi mesh rests on: the sweep's special layouts, and the game's own use.
/// </summary>
[Collection("GalneLor shared random")]
public class GalneLorVoronoiTests
{
	/// <summary>
	/// Sites "x,y x,y ..." in a 100×100 field and the area of each cell. A row of sites at one
	/// height (the sweep's first sites all on its line), a column, two sites (one whole line), a
	/// diagonal, and four sites on one circle (two vertices at one point).
	/// </summary>
	[Theory]
	[InlineData("20,50 50,50 80,50", "3500 3000 3500")]
	[InlineData("50,20 50,50 50,80", "3500 3000 3500")]
	[InlineData("30,50 70,50", "5000 5000")]
	[InlineData("10,10 50,50 90,90", "1800 6400 1800")]
	[InlineData("25,25 75,25 25,75 75,75", "2500 2500 2500 2500")]
	public void SpecialLayouts_GiveTheExactCells(string in_Sites, string in_Areas)
	{
		var sites = in_Sites.Split(' ').Select(t => t.Split(',')).Select(a => new Vector2Df(float.Parse(a[0]), float.Parse(a[1]))).ToList();
		var mesh = new CVoronoiMesh(100, 100);
		mesh.Build(CVoronoiDiagramm.ComputeVoronoiGraph(sites));

		Assert.Equal(sites.Count, mesh.SiteCount);
		var areas = sites.Select(p => GalneLorTests.Area(mesh.FindSite(s => s.m_Point.Equals(p))));
		Assert.Equal(in_Areas.Split(' ').Select(float.Parse), areas, (a, b) => Math.Abs(a - b) < 0.01f);
	}

	[Fact]
	public void InfiniteEdges_PointAwayFromTheirFiniteEnd()
	{
		// Three sites: one vertex, at (50, 20), and three rays. A point far along each ray must
		// be equally near its two sites and no nearer the third; the wrong direction would be.
		var graph = CVoronoiDiagramm.ComputeVoronoiGraph(new List<Vector2Df> { new Vector2Df(10, 50), new Vector2Df(90, 50), new Vector2Df(50, 70) });
		Assert.Equal(3, graph.Edges.Count);
		foreach (VoronoiEdge edge in graph.Edges)
		{
			Assert.True(edge.IsPartlyInfinite && !edge.IsInfinite);
			Assert.Equal(new Vector2Ddbl(50, 20), edge.FixedPoint);
			var far = Vector2Ddbl.GetPointAlongRay(edge.FixedPoint, edge.DirectionVector, 1000);
			double toLeft = (far - edge.Left).Length();
			Assert.Equal(toLeft, (far - edge.Right).Length(), 6);
			Assert.True(new[] { new Vector2Ddbl(10, 50), new Vector2Ddbl(90, 50), new Vector2Ddbl(50, 70) }.All(p => (far - p).Length() >= toLeft - 1e-6));
		}
	}

	[Fact]
	public void FourSitesOnACircle_MeetAtOneVertex_WithoutASegmentToItself()
	{
		// The sweep finds the centre twice, as the two ends of a zero-length edge.
		var mesh = new CVoronoiMesh(100, 100);
		mesh.AddSites(new List<Vector2Df> { new Vector2Df(25, 25), new Vector2Df(75, 25), new Vector2Df(25, 75), new Vector2Df(75, 75) });

		CVoronoiVertex centre = mesh.FindVertex(v => v.m_Point.Equals(new Vector2Df(50, 50)));
		Assert.Equal(4, centre.GetSiteCount());
		mesh.EnumerateUniqPairVertices((a, b) => Assert.NotSame(a, b));

		// Nearly on the circle: the two vertices, about 5 apart, merge into one.
		mesh = new CVoronoiMesh(100, 100);
		mesh.AddSites(new List<Vector2Df> { new Vector2Df(25, 25), new Vector2Df(75, 25), new Vector2Df(25, 75), new Vector2Df(75, 82) });
		mesh.EnumerateUniqPairVertices((a, b) => Assert.NotSame(a, b));
	}

	static void CheckMesh(CVoronoiMesh in_Mesh, int in_SiteCount)
	{
		Assert.Equal(in_SiteCount, in_Mesh.SiteCount);
		double area = 0;
		in_Mesh.ForEachSites(s =>
		{
			Assert.False(s.IsCorrupted, "no closed polygon around " + s.m_Point);
			area += GalneLorTests.Area(s);
			s.ForEachNeighbour(n => Assert.NotNull(n.FindNeighbour(m => m == s)));
		});
		// Vertices closer than 6 are merged, which moves cell outlines a little.
		Assert.InRange(area, 0.99 * 600000, 1.01 * 600000);
	}

	/// <summary>
	/// The game's use: 100 random integer points in a 1000×600 field, three Lloyd steps (each
	/// site to the rounded centroid of its cell), then groups of neighbours removed until two
	/// sites are left.
	/// </summary>
	[Fact]
	public void RandomBoards_KeepClosedCellsAndSymmetricNeighbours_DownToTwoSites()
	{
		for (int seed = 1; seed <= 12; ++seed)
		{
			List<Vector2Df> sites = GalneLorTests.RandomSites(seed, 100, 1000, 600);
			var mesh = new CVoronoiMesh(1000, 600);
			for (int step = 0; step < 3; ++step)
			{
				mesh.Clear();
				mesh.Build(CVoronoiDiagramm.ComputeVoronoiGraph(sites));
				CheckMesh(mesh, sites.Count);
				sites.Clear();
				mesh.ForEachSites(s =>
				{
					Vector2Df centroid = MFGeometry_Float.GetPolygonCentroid(s.GetPoligonEnumerator());
					centroid.Round();
					sites.Add(centroid);
				});
			}

			var random = new System.Random(seed);
			while (mesh.SiteCount > 5)
			{
				CVoronoiSite first = mesh.GetSite(random.Next(mesh.SiteCount));
				var removed = new List<CVoronoiSite> { first };
				first.ForEachNeighbour(n => { if (removed.Count < 4 && random.Next(2) == 0) removed.Add(n); });
				int left = mesh.SiteCount - removed.Count;
				mesh.RemoveSites(removed);
				CheckMesh(mesh, left);
			}
		}
	}
}
