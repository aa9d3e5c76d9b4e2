using System.Collections.Generic;

using UnityEngine;

using KeyDesc = UnityEngine.KeyCode;

public class KeyButtonHandler : MonoBehaviour
{
	private static Dictionary<KeyDesc, bool> g_KeyState;

	static Dictionary<KeyDesc, bool> GetKeys()
	{
		// The table is shared by all instances and created on first use.
		return g_KeyState ?? (g_KeyState = new Dictionary<KeyDesc, bool>());
	}

	void OnPress(bool isDown)
	{
		UIKeyBinding kb = gameObject.GetComponent<UIKeyBinding>();
		if (kb == null)
			return;

		// Only objects with a UIKeyBinding record state, and this tracks on-screen key buttons,
		// not the physical keyboard.
		GetKeys()[kb.keyCode] = isDown;
	}

	static public bool IsPressed(KeyCode in_KD)
	{
		bool bPressed;
		// Keys never pressed read as not pressed.
		return GetKeys().TryGetValue(in_KD, out bPressed) ? bPressed : false;
	}

	static public bool IsShiftPressed()
	{
		return IsPressed(KeyDesc.LeftShift) || IsPressed(KeyDesc.RightShift);
	}

	static public bool IsAltPressed()
	{
		return IsPressed(KeyDesc.LeftAlt) || IsPressed(KeyDesc.RightAlt);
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
