/*
 * Tracks pressed state for on-screen key buttons. Each button's NGUI OnPress stores the key code
 * of its UIKeyBinding in one static table shared by all handlers. The static queries read only
 * that table, so a key never pressed through a button reads as up.
 */
using System.Collections.Generic;

using UnityEngine;

public class KeyButtonHandler : MonoBehaviour
{
	private static Dictionary<KeyCode, bool> g_KeyState;

	static Dictionary<KeyCode, bool> GetKeys()
	{
		return g_KeyState ?? (g_KeyState = new Dictionary<KeyCode, bool>());
	}

	void OnPress(bool isDown)
	{
		UIKeyBinding kb = gameObject.GetComponent<UIKeyBinding>();
		if (kb == null)
			return;

		GetKeys()[kb.keyCode] = isDown;
	}

	static public bool IsPressed(KeyCode in_Key)
	{
		bool bPressed;
		return GetKeys().TryGetValue(in_Key, out bPressed) && bPressed;
	}

	static public bool IsShiftPressed()
	{
		return IsPressed(KeyCode.LeftShift) || IsPressed(KeyCode.RightShift);
	}

	static public bool IsAltPressed()
	{
		return IsPressed(KeyCode.LeftAlt) || IsPressed(KeyCode.RightAlt);
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
