using System.Collections.Generic;
using GalneLor;
using Xunit;

/// <summary>
/// The rules of the small types that the mesh and the game rest on.
/// </summary>
public class GalneLorTypesTests
{
	[Fact]
	public void PolygonWalk_GoesOnPastACopyOfTheFirstPoint()
	{
		// Border snapping can put two corners of a cell on one spot; the walk ends only when it
		// is back at the first point object.
		var square = new List<Vector2Df> { new Vector2Df(0, 0), new Vector2Df(0, 0), new Vector2Df(0, 2), new Vector2Df(2, 2), new Vector2Df(2, 0) };
		Assert.Equal(4, MFGeometry_Float.GetPolygonArea(square.GetEnumerator()), 5);
		Assert.True(MFGeometry_Float.IsPntInPolygon(square.GetEnumerator(), new Vector2Df(1, 1)));
	}
}
