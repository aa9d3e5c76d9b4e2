/*
 * Starts Unity Analytics on Start, using the project ID set in the inspector.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;


class UnityAnalyticsIntegration : MonoBehaviour {
	public string _ProjectId = string.Empty;
	
	void Start()
	{
		UnityAnalytics.StartSDK (_ProjectId);
	}
}
