// Stand-in for NGUI's layouts UIGrid and UITable: setting repositionNow lays the children out at the
// next Update, then raises onReposition. Inactive children are skipped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the three layouts share (not an NGUI class): repositionNow asks for a layout at the next Update,
/// which then raises onReposition.
/// </summary>
public abstract class UILayout : UIWidgetContainer
{
	public delegate void OnReposition();

	public OnReposition onReposition;

	protected bool mReposition;

	public bool repositionNow
	{
		set { mReposition |= value; }
	}

	protected virtual void Update()
	{
		if (!mReposition)
			return;
		mReposition = false;
		Reposition();
		if (onReposition != null)
			onReposition();
	}

	protected abstract void Reposition();
}

public class UIGrid : UILayout
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells per line; 0 puts every child on one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Children ordered by name (NGUI's "sorted"); otherwise by sibling order.</summary>
	public bool sorted = true;

	public void AddChild(Transform trans, bool sort)
	{
		if (trans == null)
			return;
		trans.parent = transform;
		mReposition = true;
	}

	protected override void Reposition()
	{
		List<Transform> children = LayoutHelp.Children(transform, sorted);
		for (int i = 0; i < children.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			Vector3 position = arrangement == Arrangement.Horizontal
				? new Vector3(cell * cellWidth, -line * cellHeight, children[i].localPosition.z)
				: new Vector3(line * cellWidth, -cell * cellHeight, children[i].localPosition.z);
			children[i].localPosition = position;
		}
	}
}

public class UITable : UILayout
{
	/// <summary>Columns per row; 0 puts every child on one row.</summary>
	public int columns;
	public Vector2 padding = Vector2.zero;
	/// <summary>Children ordered by name; by default they keep their sibling order.</summary>
	public bool sorted;

	/// <summary>Rows from the top left, each child as large as its widgets' bounds.</summary>
	protected override void Reposition()
	{
		List<Transform> children = LayoutHelp.Children(transform, sorted);
		float x = 0;
		float y = 0;
		float rowHeight = 0;
		for (int i = 0; i < children.Count; i++)
		{
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
			if (columns > 0 && i > 0 && i % columns == 0)
			{
				x = 0;
				y -= rowHeight + padding.y;
				rowHeight = 0;
			}
			Vector3 position = new Vector3(x - bounds.min.x, y - bounds.max.y, children[i].localPosition.z);
			children[i].localPosition = position;
			x += bounds.size.x + padding.x;
			rowHeight = Mathf.Max(rowHeight, bounds.size.y);
		}
	}
}

public static class LayoutHelp
{
	/// <summary>The active children, by name or in sibling order.</summary>
	public static List<Transform> Children(Transform parent, bool byName)
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in parent)
		{
			if (child.gameObject.activeSelf)
				children.Add(child);
		}
		if (byName)
			children = children.OrderBy(child => child.name, StringComparer.Ordinal).ToList();
		return children;
	}
}
