// The start: builds the game's scene, starts the game server's stand-in on this machine unless an
// address is given, and plays the commands read from standard input, one a line, at a fixed step of
// simulated time.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		HostSettings settings = new HostSettings { PrefsFolder = "prefs" };
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--prefs":
				settings.PrefsFolder = args[i + 1];
				break;
			case "--platform":
				settings.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
				break;
			case "--server":
				settings.ServerAddress = args[i + 1];
				break;
			case "--ads":
				settings.AdsMode = (AdsManager.AdsMode)Enum.Parse(typeof(AdsManager.AdsMode), args[i + 1]);
				break;
			default:
				Console.WriteLine("Options: --prefs <folder> --platform <RuntimePlatform> --server <address> --ads <None|Appodeal|UnityAds>");
				return 2;
			}
		}

		GameServerStandIn server = null;
		if (string.IsNullOrEmpty(settings.ServerAddress))
		{
			server = new GameServerStandIn();
			settings.ServerAddress = server.Address;
		}

		GameScene scene = GameScene.Start(settings);
		HostCommands commands = new HostCommands(scene);
		Console.WriteLine("Commands:\n" + HostCommands.Help);
		string line;
		while (!Engine.IsQuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(commands.Execute(line));
		}
		Engine.ApplicationQuit();
		if (server != null)
			server.Dispose();
		return 0;
	}
}
