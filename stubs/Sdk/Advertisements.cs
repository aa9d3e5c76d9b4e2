// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network here. An ad "shows" for
// Advertisement.AdSeconds of simulated real time (frames driven by Engine.Frame), then reports
// Finished to options.resultCallback. Each step is printed.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
		public bool pause;
	}

	public static class Advertisement
	{
		private static bool s_Initialized;
		private static bool s_Showing;

		/// <summary>How long a shown ad runs, in seconds of Time.realtimeSinceStartup.</summary>
		public const float AdSeconds = 3f;

		public static void Initialize(string appId, bool testMode)
		{
			Debug.Log("Advertisement.Initialize: " + appId + (testMode ? " (test mode)" : string.Empty));
			s_Initialized = true;
		}

		/// <summary>True once initialized, unless an ad is showing.</summary>
		public static bool isReady(string zoneId = null)
		{
			return s_Initialized && !s_Showing;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			if (!isReady(zoneId))
			{
				Debug.Log("Advertisement.Show: not ready");
				if (options != null && options.resultCallback != null)
					options.resultCallback(ShowResult.Failed);
				return;
			}
			Debug.Log("Advertisement.Show: showing an ad" + (zoneId == null ? string.Empty : " of zone " + zoneId));
			s_Showing = true;
			Engine.After(AdSeconds, () =>
			{
				s_Showing = false;
				Debug.Log("Advertisement.Show: finished");
				if (options != null && options.resultCallback != null)
					options.resultCallback(ShowResult.Finished);
			});
		}

		internal static void ResetState()
		{
			s_Initialized = false;
			s_Showing = false;
		}
	}
}
