// Stand-in for UnityEngine's Application: the platform and language the host sets, and the calls
// that leave the game (OpenURL, ExternalCall, Quit), which print what was asked; Quit also sets
// Engine.IsQuitRequested.
namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static SystemLanguage systemLanguage { get; set; }
		public static NetworkReachability internetReachability { get; set; }

		static Application()
		{
			ResetState();
		}

		public static bool isEditor
		{
			get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; }
		}

		public static bool isMobilePlatform
		{
			get
			{
				return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android
					|| platform == RuntimePlatform.WP8Player || platform == RuntimePlatform.BB10Player
					|| platform == RuntimePlatform.TizenPlayer;
			}
		}

		public static bool isWebPlayer
		{
			get { return platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer; }
		}

		public static void OpenURL(string url)
		{
			// Only logs the URL; Unity opens it in the browser.
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			// Only logs the call; in a web player, Unity runs the named function in the hosting
			// page.
			string[] texts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < texts.Length; i++)
				texts[i] = args[i] == null ? "null" : args[i].ToString();
			Debug.Log("Application.ExternalCall: " + functionName + "(" + string.Join(", ", texts) + ")");
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.Quit();
		}

		internal static void ResetState()
		{
			platform = RuntimePlatform.WindowsPlayer;
			systemLanguage = SystemLanguage.English;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
