// Stand-in for UnityEngine's Input: virtual buttons and the mouse, fed by the host. The host calls
// SetButton and sets mousePosition; Engine.Frame turns the button states into per-frame edges
// (down = pressed now and not at the previous frame, up = the reverse). There are no touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly Dictionary<string, bool> s_Requested = new Dictionary<string, bool>();
		private static readonly HashSet<string> s_Held = new HashSet<string>();
		private static readonly HashSet<string> s_Down = new HashSet<string>();
		private static readonly HashSet<string> s_Up = new HashSet<string>();

		/// <summary>Host hook: the mouse position in screen pixels (origin bottom left).</summary>
		public static Vector3 mousePosition { get; set; }

		public static bool multiTouchEnabled
		{
			get { return false; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			return new Touch();
		}

		/// <summary>Host hook: presses or releases a virtual button ("LMB", "Console", ...) from the next frame on.</summary>
		public static void SetButton(string buttonName, bool pressed)
		{
			s_Requested[buttonName] = pressed;
		}

		public static bool GetButton(string buttonName)
		{
			return s_Held.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return s_Down.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return s_Up.Contains(buttonName);
		}

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (KeyValuePair<string, bool> request in s_Requested)
			{
				bool held = s_Held.Contains(request.Key);
				if (request.Value && !held)
				{
					s_Held.Add(request.Key);
					s_Down.Add(request.Key);
				}
				else if (!request.Value && held)
				{
					s_Held.Remove(request.Key);
					s_Up.Add(request.Key);
				}
			}
		}

		internal static void ResetState()
		{
			s_Requested.Clear();
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
