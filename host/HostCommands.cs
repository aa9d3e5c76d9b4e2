// The engine's input, typed: taps on the board, clicks on the interface, console lines, time passing,
// messages from outside (a web page, a native plug-in) and a print of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class HostCommands
{
	readonly GameScene m_Scene;

	public HostCommands(GameScene in_Scene)
	{
		m_Scene = in_Scene;
	}

	public const string Help =
		"tap <cell index> | tap <x> <y>   tap a cell of the board (index from show, or a field position)\n" +
		"click <object name or a/b path>  click an interface object\n" +
		"type <object> <text>             type into an input field\n" +
		"console <line>                   open the console and type the line\n" +
		"wait <seconds>                   let time pass\n" +
		"send <object> <method> [text]    a message from outside, e.g. from the web page\n" +
		"show                             what the screen shows\n" +
		"quit";

	/// <summary>
	/// Runs one command line and returns what it has to say.
	/// </summary>
	public string Execute(string in_Line)
	{
		string[] words = in_Line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return string.Empty;
		string rest = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
		case "tap":
			string[] xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (xy.Length == 2)
				return TapAt(new Vector3(ParseFloat(xy[0]), ParseFloat(xy[1]), 0));
			return Tap(int.Parse(rest, CultureInfo.InvariantCulture));
		case "click":
			return Click(rest);
		case "type":
			string[] input = rest.Split(new[] { ' ' }, 2);
			return Type(input[0], input.Length > 1 ? input[1] : string.Empty);
		case "console":
			return ConsoleLine(rest);
		case "wait":
			m_Scene.Run(ParseFloat(rest));
			return string.Empty;
		case "send":
			string[] message = rest.Split(new[] { ' ' }, 3);
			return Send(message[0], message[1], message.Length > 2 ? message[2] : null);
		case "show":
			return Show();
		case "quit":
			Application.Quit();
			return string.Empty;
		}
		return Help;
	}

	static float ParseFloat(string in_Text)
	{
		return float.Parse(in_Text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The board's cells in creation order.
	/// </summary>
	public static List<VoronoiPoligonScript> Cells()
	{
		return Engine.SceneRoots.SelectMany(go => go.GetComponentsInChildren<VoronoiPoligonScript>()).ToList();
	}

	public string Tap(int in_Index)
	{
		List<VoronoiPoligonScript> cells = Cells();
		if (in_Index < 0 || in_Index >= cells.Count)
			return "No cell " + in_Index + " on the board";
		return TapAt(cells[in_Index].transform.position);
	}

	/// <summary>
	/// The mouse goes to the field position, is pressed in one frame and released in the next, as a
	/// player's tap.
	/// </summary>
	public string TapAt(Vector3 in_FieldPosition)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(in_FieldPosition);
		Engine.Frame(GameScene.FrameSeconds);
		Input.SetButton("LMB", true);
		Engine.Frame(GameScene.FrameSeconds);
		Input.SetButton("LMB", false);
		Engine.Frame(GameScene.FrameSeconds);
		return string.Empty;
	}

	/// <summary>
	/// The active object of that name, or whose path ends with that a/b path.
	/// </summary>
	public static GameObject Find(string in_Name)
	{
		foreach (GameObject root in Engine.SceneRoots)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
			{
				if (t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith("/" + in_Name, StringComparison.Ordinal))
					return t.gameObject;
			}
		}
		return null;
	}

	static string PathOf(Transform in_T)
	{
		return in_T.parent == null ? in_T.name : PathOf(in_T.parent) + "/" + in_T.name;
	}

	public string Click(string in_Name)
	{
		GameObject go = Find(in_Name);
		if (go == null)
			return "Nothing named " + in_Name + " on the screen";
		UICamera.Click(go);
		Engine.Frame(GameScene.FrameSeconds);
		return string.Empty;
	}

	public string Type(string in_Name, string in_Text)
	{
		GameObject go = Find(in_Name);
		UIInput input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null)
			return "No input field named " + in_Name;
		input.value = in_Text;
		return string.Empty;
	}

	public string Send(string in_Name, string in_Method, string in_Text)
	{
		GameObject go = Find(in_Name);
		if (go == null)
			return "Nothing named " + in_Name;
		go.SendMessage(in_Method, in_Text);
		Engine.Frame(GameScene.FrameSeconds);
		return string.Empty;
	}

	/// <summary>
	/// Opens the console with its key if it is closed, types the line and presses return; answers what
	/// the console window shows.
	/// </summary>
	public string ConsoleLine(string in_Line)
	{
		if (GUI.LastFrameTexts.Count == 0)
		{
			Input.SetButton("Console", true);
			Engine.Frame(GameScene.FrameSeconds);
			Input.SetButton("Console", false);
			Engine.Frame(GameScene.FrameSeconds);
		}
		if (GUI.LastFrameTexts.Count == 0)
			return "The console doesn't open";
		GUI.TypeText(in_Line);
		Engine.Frame(GameScene.FrameSeconds);
		Event.Send(Event.KeyboardEvent("return"));
		Engine.Frame(GameScene.FrameSeconds);
		return GUI.LastFrameTexts.Count > 0 ? GUI.LastFrameTexts[0] : string.Empty;
	}

	/// <summary>
	/// The labels of the active interface, then the board's cells, then the console window if open.
	/// </summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		Transform ui = m_Scene.UIRoot.transform;
		int uiPathLength = PathOf(ui).Length + 1;
		sb.AppendLine("Panels: " + string.Join(", ", ui.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));
		foreach (UILabel label in ui.GetComponentsInChildren<UILabel>())
		{
			if (!string.IsNullOrEmpty(label.text))
				sb.AppendLine(PathOf(label.transform).Substring(uiPathLength) + ": " + label.text.Replace("\n", " | "));
		}

		foreach (UISprite sprite in ui.GetComponentsInChildren<UISprite>())
		{
			if (!string.IsNullOrEmpty(sprite.spriteName))
				sb.AppendLine(PathOf(sprite.transform).Substring(uiPathLength) + " [" + sprite.spriteName + "]");
		}

		List<VoronoiPoligonScript> cells = Cells();
		if (cells.Count > 0)
			sb.AppendLine("Board: " + cells.Count + " cells");
		for (int i = 0; i != cells.Count; ++i)
		{
			VoronoiPoligonScript cell = cells[i];
			Vector3 p = cell.transform.position;
			string objects = string.Join(", ", cell.transform.Cast<Transform>().Select(t => t.name));
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0,3} {1,-7} ({2:F0},{3:F0}){4}{5}", i,
				m_Scene.GameLogic.m_ColorNames[cell.GetColorIndex()], p.x, p.y, cell.Selected ? " selected" : "",
				objects.Length > 0 ? " [" + objects + "]" : ""));
		}

		foreach (string text in GUI.LastFrameTexts.Where(t => t.Length > 0))
			sb.AppendLine("Console: " + text.TrimEnd().Replace("\n", "\n         "));
		return sb.ToString();
	}
}
