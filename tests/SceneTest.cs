using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test that plays the game through the host's scene and commands, as the start does: a fresh
/// PlayerPrefs folder each, and the game server's stand-in on loopback, shared by the run.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected static readonly GameServerStandIn Server = new GameServerStandIn();

	protected readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> Log = new List<string>();
	protected GameScene Scene;
	protected HostCommands Host;

	protected void Start(RuntimePlatform in_Platform = RuntimePlatform.WindowsPlayer, AdsManager.AdsMode in_Ads = AdsManager.AdsMode.UnityAds)
	{
		Scene = GameScene.Start(new HostSettings { PrefsFolder = PrefsFolder, Platform = in_Platform, ServerAddress = Server.Address, AdsMode = in_Ads });
		Host = new HostCommands(Scene);
		Debug.Output = new LogWriter(Log);
	}

	/// <summary>
	/// Keeps Debug's lines ("[Warning] text") as "Warning: text"; an exception's stack trace is left out.
	/// </summary>
	sealed class LogWriter : StringWriter
	{
		readonly List<string> m_Log;

		public LogWriter(List<string> in_Log)
		{
			m_Log = in_Log;
		}

		public override void WriteLine(string in_Line)
		{
			int end = in_Line.IndexOf("] ");
			if (in_Line.StartsWith("[") && end > 0)
				m_Log.Add(in_Line.Substring(1, end - 1) + ": " + in_Line.Substring(end + 2));
		}
	}

	/// <summary>
	/// Quits and starts again on the same PlayerPrefs folder, as a player restarting the game.
	/// </summary>
	protected void Restart(RuntimePlatform in_Platform = RuntimePlatform.WindowsPlayer)
	{
		Engine.ApplicationQuit();
		Log.Clear();
		Start(in_Platform);
	}

	protected string Do(params string[] in_Commands)
	{
		return string.Concat(in_Commands.Select(c => Host.Execute(c)));
	}

	protected static string Text(string in_Name)
	{
		GameObject go = HostCommands.Find(in_Name);
		return go != null ? go.GetComponent<UILabel>().text : null;
	}

	protected static bool Shown(string in_Name)
	{
		return HostCommands.Find(in_Name) != null;
	}

	/// <summary>
	/// Opens the episode and starts its level by their buttons.
	/// </summary>
	protected void StartLevel(string in_Episode, int in_Level)
	{
		Do("click " + in_Episode, "wait 1", "click " + NGUISupport.NumToStringForGrid((uint)in_Level) + "LevelSelectBtn", "wait 0.5");
	}

	public void Dispose()
	{
		Engine.ApplicationQuit();
		Engine.Reset();
		if (Directory.Exists(PrefsFolder))
			Directory.Delete(PrefsFolder, true);
	}
}
