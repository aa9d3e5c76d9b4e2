/*
 * Adapts the Appodeal wrapper to IAdsProvider. The constructor attaches a callback component to
 * the given GameObject and passes that object's name to the SDK, which sends its events back to
 * the object by name. Only onAdShown triggers the reward stored by the last ShowAd. The other
 * events go to an empty reporter.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AppodealProvider : IAdsProvider
{
	Action _onSuccess;

	public AppodealProvider(string appKey, GameObject gameObject)
	{
		var callBacks = NGUITools.AddMissingComponent<AppodealCallbacksComponent>(gameObject);
		callBacks.AppoProvider = this;

		AppodealWrapper.initializeWithCallbacks(appKey, gameObject.name);
	}


	public void ShowAd(Action onSuccess)
	{
		// Only the latest callback is kept, so a second ShowAd made before an ad is shown replaces
		// the first reward.
		_onSuccess = onSuccess;
		AppodealWrapper.showBanner();
	}

	public bool IsReady()
	{
		return AppodealWrapper.isLoaded();
	}

	internal void onAdShown()
	{
		if (_onSuccess != null)
			_onSuccess();
	}


	public class AppodealCallbacksComponent: MonoBehaviour
	{
		public AppodealProvider AppoProvider { get; set; }

		public void onAdLoaded()
		{
			reportAdsEvent("onAdLoaded");
		}

		public void onAdFailedToLoad()
		{
			reportAdsEvent("onAdFailedToLoad");
		}

		public void onAdShown()
		{
			AppoProvider.onAdShown();
			reportAdsEvent("onAdShown");
		}

		public void onAdClicked()
		{
			reportAdsEvent("onAdClicked");
		}

		public void onAdClosed()
		{
			reportAdsEvent("onAdClosed");
		}
		
		void reportAdsEvent(string text)
		{
		}
	}


}
