// Stand-in for the Unity Analytics SDK (UnityEngine.Cloud.Analytics): nothing is sent; starting it prints.
namespace UnityEngine.Cloud.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class UnityAnalytics
	{
		public static AnalyticsResult StartSDK(string appId)
		{
			Debug.Log("UnityAnalytics.StartSDK: " + appId);
			return AnalyticsResult.Ok;
		}
	}
}
