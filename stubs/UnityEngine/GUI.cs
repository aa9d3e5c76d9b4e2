// Stand-in for UnityEngine's immediate-mode GUI as the debug console uses it: Event, GUI, GUIContent,
// GUISkin and GUIStyle. Nothing is drawn; the texts of the last OnGUI pass are kept for the host, and
// the host delivers key events (Event.Send) and typed text (GUI.TypeText).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		KeyDown = 4,
		Repaint = 7
	}

	[Flags]
	public enum EventModifiers
	{
		None = 0,
		Control = 2
	}

	public sealed class Event
	{
		private const EventModifiers k_Compared = EventModifiers.Control;
		private static Event s_Pending;
		private static Event s_Current;

		public EventType type;
		public KeyCode keyCode;
		public EventModifiers modifiers;

		/// <summary>The event of the running OnGUI pass: the host's (Event.Send) or a repaint.</summary>
		public static Event current
		{
			get { return s_Current; }
		}

		/// <summary>Host hook: delivers e to the OnGUI pass of the next frame.</summary>
		public static void Send(Event e)
		{
			s_Pending = e;
		}

		/// <summary>A key-down event from Unity's key string: modifier ^ (Control), then a key name.</summary>
		public static Event KeyboardEvent(string key)
		{
			Event e = new Event { type = EventType.KeyDown };
			int i = 0;
			for (; i < key.Length - 1; i++)
			{
				EventModifiers modifier = ModifierOf(key[i]);
				if (modifier == EventModifiers.None)
					break;
				e.modifiers |= modifier;
			}
			e.keyCode = KeyOf(key.Substring(i).ToLowerInvariant());
			return e;
		}

		private static EventModifiers ModifierOf(char c)
		{
			switch (c)
			{
				case '^': return EventModifiers.Control;
				default: return EventModifiers.None;
			}
		}

		private static KeyCode KeyOf(string name)
		{
			switch (name)
			{
				case "return": return KeyCode.Return;
				case "`": return KeyCode.BackQuote;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "right": return KeyCode.RightArrow;
			}
			KeyCode code;
			if (Enum.TryParse(name, true, out code))
				return code;
			return KeyCode.None;
		}

		public override bool Equals(object obj)
		{
			Event other = obj as Event;
			return other != null && other.type == type && other.keyCode == keyCode
				&& (other.modifiers & k_Compared) == (modifiers & k_Compared);
		}

		public override int GetHashCode()
		{
			return ((int)keyCode * 31 + (int)(modifiers & k_Compared)) * 31 + (int)type;
		}

		internal static void BeginGUI()
		{
			s_Current = s_Pending ?? new Event { type = EventType.Repaint };
			s_Pending = null;
			GUI.BeginPass();
		}

		internal static void EndGUI()
		{
			s_Current = null;
			GUI.EndPass();
		}

		internal static void ResetState()
		{
			s_Pending = null;
			s_Current = null;
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent()
		{
			text = string.Empty;
		}

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public sealed class GUIStyle
	{
		/// <summary>Pixels per line of text.</summary>
		public float lineHeight = 15f;

		/// <summary>The height of the text's lines (no wrapping is measured).</summary>
		public float CalcHeight(GUIContent content, float width)
		{
			string text = content == null || content.text == null ? string.Empty : content.text;
			int lines = 1;
			foreach (char c in text)
			{
				if (c == '\n')
					lines++;
			}
			return lines * lineHeight;
		}
	}

	public sealed class GUISkin
	{
		public GUIStyle textArea = new GUIStyle();
	}

	public static class GUI
	{
		private static readonly GUISkin s_Skin = new GUISkin();
		private static List<string> s_Drawing = new List<string>();
		private static List<string> s_LastFrameTexts = new List<string>();
		private static string s_Typed;

		public static GUISkin skin
		{
			get { return s_Skin; }
		}

		/// <summary>Host hook: the texts the last OnGUI pass showed (TextArea and TextField), in order.</summary>
		public static IList<string> LastFrameTexts
		{
			get { return s_LastFrameTexts.AsReadOnly(); }
		}

		/// <summary>The control that has the keyboard focus (set by FocusControl).</summary>
		public static string FocusedControl { get; private set; }

		/// <summary>Host hook: the next TextField drawn returns this text, as if typed into it.</summary>
		public static void TypeText(string text)
		{
			s_Typed = text;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static string TextArea(Rect position, string text)
		{
			s_Drawing.Add(text);
			return text;
		}

		public static string TextField(Rect position, string text)
		{
			if (s_Typed != null)
			{
				text = s_Typed;
				s_Typed = null;
			}
			s_Drawing.Add(text);
			return text;
		}

		public static void SetNextControlName(string name)
		{
		}

		public static void FocusControl(string name)
		{
			FocusedControl = name;
		}

		internal static void BeginPass()
		{
			s_Drawing = new List<string>();
		}

		internal static void EndPass()
		{
			s_LastFrameTexts = s_Drawing;
		}

		internal static void ResetState()
		{
			s_Drawing = new List<string>();
			s_LastFrameTexts = new List<string>();
			s_Typed = null;
			FocusedControl = null;
		}
	}
}
