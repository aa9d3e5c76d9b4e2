using System;
using System.Collections.Generic;
using GalneLor;
using Xunit;

/// <summary>
/// The rules of the small types that the mesh and the game rest on.
/// </summary>
public class GalneLorTypesTests
{
	[Fact]
	public void Vector_NormalizeReturnsTheOldLength_RoundIsInPlace_OrderAndEqualityByValue()
	{
		var v = new Vector2Df(3, 4);
		Assert.Equal(5, v.Normalize());
		Assert.Equal(1, v.Length(), 6);

		var r = new Vector2Df(2.4f, -1.6f);
		r.Round();
		Assert.Equal(new Vector2Df(2, -2), r);

		var a = new Vector2Df(1, 5);
		var b = new Vector2Df(2, 0);
		Assert.True(a.CompareTo(b) < 0 && b.CompareTo(a) > 0);
		Assert.True(a.CompareTo(new Vector2Df(1, 6)) < 0);
		Assert.Equal(0, a.CompareTo(new Vector2Df(a)));
		Assert.Equal(a.GetHashCode(), new Vector2Df(a).GetHashCode());
	}

	[Fact]
	public void PolygonWalk_GoesOnPastACopyOfTheFirstPoint()
	{
		// Border snapping can put two corners of a cell on one spot; the walk ends only when it
		// is back at the first point object.
		var square = new List<Vector2Df> { new Vector2Df(0, 0), new Vector2Df(0, 0), new Vector2Df(0, 2), new Vector2Df(2, 2), new Vector2Df(2, 0) };
		Assert.Equal(4, MFGeometry_Float.GetPolygonArea(square.GetEnumerator()), 5);
		Assert.True(MFGeometry_Float.IsPntInPolygon(square.GetEnumerator(), new Vector2Df(1, 1)));
	}

	[Fact]
	public void Rect_StartsEmpty_ContainsWithTolerance_CornersOnTheirWalls()
	{
		var bound = new Rect2Df();
		Assert.False(bound.Contains(new Vector2Df(0, 0), 1e-6f));
		bound.Update(new Vector2Df(10, 20));
		bound.Update(new Vector2Df(30, 60));
		Assert.Equal(new[] { 10f, 20f, 30f, 60f }, new[] { bound.left, bound.top, bound.right, bound.bottom });
		Assert.Equal(new Vector2Df(20, 40), bound.GetOrigin());

		var field = new Rect2Df(0, 0, 1000, 600);
		Assert.True(field.Contains(new Vector2Ddbl(643.6, 600.0000000000001), 1e-6f));
		Assert.False(field.Contains(new Vector2Ddbl(643.6, 600.001), 1e-6f));
		float[] wall = { field.GetCorner(0).x, field.GetCorner(1).y, field.GetCorner(2).x, field.GetCorner(3).y };
		Assert.Equal(new[] { field.left, field.top, field.right, field.bottom }, wall);
	}
}
