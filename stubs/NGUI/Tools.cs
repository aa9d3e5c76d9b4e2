// Stand-in for NGUI's helper classes NGUITools and NGUIMath: activation, components, draw order
// (sibling order here) and widget bounds.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		if (component == null)
			component = go.AddComponent<T>();
		return component;
	}

	/// <summary>Draws go above its siblings: it becomes the last child.</summary>
	public static void BringForward(GameObject go)
	{
		go.transform.SetAsLastSibling();
	}

	/// <summary>Draws go below its siblings: it becomes the first child.</summary>
	public static void PushBack(GameObject go)
	{
		go.transform.SetAsFirstSibling();
	}
}

public static class NGUIMath
{
	/// <summary>
	/// The box around the active widgets under trans (trans included), each centred on its transform
	/// with its width and height, in trans's local units. Empty (zero) when there is no widget.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
			return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 origin = trans.position;
		Vector3 scale = trans.lossyScale;
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget widget in widgets)
		{
			Vector3 lossy = widget.transform.lossyScale;
			Vector3 half = new Vector3(widget.width * 0.5f * lossy.x, widget.height * 0.5f * lossy.y, 0);
			Vector3 centre = widget.transform.position - origin;
			Include(ref min, ref max, Relative(centre - half, scale));
			Include(ref min, ref max, Relative(centre + half, scale));
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	private static Vector3 Relative(Vector3 v, Vector3 scale)
	{
		return new Vector3(scale.x != 0 ? v.x / scale.x : 0, scale.y != 0 ? v.y / scale.y : 0, scale.z != 0 ? v.z / scale.z : 0);
	}

	private static void Include(ref Vector3 min, ref Vector3 max, Vector3 p)
	{
		min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
		max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
	}
}
