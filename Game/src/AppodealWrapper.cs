/*
 * Calls the Appodeal Android SDK through Unity's JNI helpers. Every call except isLoaded first
 * gets the current activity from Unity's player class. Each Java reference sits in a using block,
 * so it is disposed when the call returns.
 */
using UnityEngine;

public class AppodealWrapper
{
	public static void initializeWithCallbacks(string appKey, string unityObjectName)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				// The bridge object is built with the Unity GameObject name, which is how SDK
				// events reach the callback component's methods.
				using (AndroidJavaObject appoId = new AndroidJavaObject("com.pribevan.appodealunity.AppodealUnityCB", unityObjectName)) {
					using (AndroidJavaClass appodeal = new AndroidJavaClass("com.appodeal.ads.Appodeal")) {
						appodeal.CallStatic("initialize", activity, appKey, appoId);
					}
				}
			}
		}
	}

	public static void initialize(string appKey)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				using (AndroidJavaClass appodeal = new AndroidJavaClass("com.appodeal.ads.Appodeal")) {
					appodeal.CallStatic("initialize", activity, appKey);
				}
			}
		}
	}

	public static void showBanner()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				using (AndroidJavaClass appodeal = new AndroidJavaClass("com.appodeal.ads.Appodeal")) {
					appodeal.CallStatic("showBanner", activity);
				}
			}
		}
	}

	public static bool isLoaded()
	{
		// In the editor there is no Java runtime, so this reports no ad loaded instead of making
		// the JNI call.
		if (Application.isEditor)
			return false;
		using (AndroidJavaClass appodeal = new AndroidJavaClass("com.appodeal.ads.Appodeal")) {
			return appodeal.CallStatic<bool>("isLoaded");
		}
	}
}
