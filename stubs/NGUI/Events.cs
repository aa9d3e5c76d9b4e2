// Stand-in for NGUI's UICamera and UIEventListener: hit tests of the UI's box colliders and the
// click messages (OnPress, OnClick) a click sends. There is no real pointer: the host clicks with
// UICamera.Click.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The object under the point of the last Raycast (or the last clicked one).</summary>
	public static GameObject hoveredObject;

	/// <summary>
	/// Is there a UI collider at this screen point? Looks at the enabled BoxColliders of active objects
	/// under a UIRoot, in NGUI units (origin at the screen centre, scaled by activeHeight / Screen.height,
	/// a collider's place being the sum of the local positions up its hierarchy). The last one in
	/// hierarchy order (the topmost) becomes hoveredObject.
	/// </summary>
	public static bool Raycast(Vector3 inPos)
	{
		float scale = UIRoot.list.Count > 0 && Screen.height > 0 ? (float)UIRoot.list[0].activeHeight / Screen.height : 1f;
		Vector2 point = new Vector2((inPos.x - Screen.width * 0.5f) * scale, (inPos.y - Screen.height * 0.5f) * scale);
		GameObject hit = null;
		foreach (GameObject root in Engine.SceneRoots)
			hit = LastHit(root.transform, point, false) ?? hit;
		hoveredObject = hit;
		return hit != null;
	}

	private static GameObject LastHit(Transform t, Vector2 point, bool underRoot)
	{
		if (!t.gameObject.activeSelf)
			return null;
		underRoot = underRoot || t.GetComponent<UIRoot>() != null;
		GameObject hit = null;
		BoxCollider box = t.GetComponent<BoxCollider>();
		if (underRoot && box != null && box.enabled)
		{
			Vector3 place = t.localPosition;
			for (Transform parent = t.parent; parent != null; parent = parent.parent)
				place += parent.localPosition;
			Vector2 middle = new Vector2(place.x + box.center.x, place.y + box.center.y);
			if (Mathf.Abs(point.x - middle.x) <= box.size.x * 0.5f && Mathf.Abs(point.y - middle.y) <= box.size.y * 0.5f)
				hit = t.gameObject;
		}
		foreach (Transform child in t)
			hit = LastHit(child, point, underRoot) ?? hit;
		return hit;
	}

	/// <summary>Host hook: clicks go as NGUI does, with OnPress(true), OnPress(false) then OnClick.</summary>
	public static void Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
		{
			Debug.LogWarning("UICamera.Click: " + (go == null ? "null" : go.name) + " is not active");
			return;
		}
		hoveredObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	internal static bool IsUnderUIRoot(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			if (t.GetComponent<UIRoot>() != null)
				return true;
		}
		return false;
	}

	internal static void ResetState()
	{
		hoveredObject = null;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>The listener of go, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	private void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}
}
