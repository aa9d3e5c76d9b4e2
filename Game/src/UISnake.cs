using System.Collections.Generic;
using UnityEngine;

namespace Assets.NGUI.Scripts.Internal
{
	/// <summary>
	/// The game's own layout: children (by name) along a snake path, rows of maxPerLine going left to
	/// right, then right to left. A child with a SpringPosition gets it as its target (the caller
	/// starts the spring), any other child is placed.
	/// </summary>
	public class UISnake : UILayout
	{
		public int maxPerLine = 3;
		public float cellWidth = 200f;
		public float cellHeight = 200f;

		protected override void Reposition()
		{
			List<Transform> children = LayoutHelp.Children(transform, true);
			int perLine = Mathf.Max(1, maxPerLine);
			for (int i = 0; i < children.Count; i++)
			{
				int line = i / perLine;
				int cell = i % perLine;
				if (line % 2 == 1)
					cell = perLine - 1 - cell;
				Vector3 position = new Vector3(cell * cellWidth, -line * cellHeight, children[i].localPosition.z);
				SpringPosition spring = children[i].GetComponent<SpringPosition>();
				if (spring != null)
					spring.target = position;
				else
					children[i].localPosition = position;
			}
		}
	}
}
