/*
 * Shows Unity Ads as an IAdsProvider. ShowAd stores the reward callback and shows a default-zone
 * ad with the game paused. The reward runs only on Finished. Skipped shows the skipped-ad message,
 * and Failed does nothing.
 */
using System;
using UnityEngine;
	using UnityEngine.Advertisements;

public class UnityAdsProvider : IAdsProvider
{
	private string _appId;
	Action _onSuccess;

	public UnityAdsProvider(string appId)
	{
		_appId = appId;
		Advertisement.Initialize(appId, false);
	}

	public void ShowAd(Action onSucess)
	{
		_onSuccess = onSucess;

	    string zoneId = null; // Use null to select the default zone.
		ShowOptions options = new ShowOptions();
		options.resultCallback = ResuleCallback;
		options.pause = true;

	    Advertisement.Show(zoneId, options);
	}

	void ResuleCallback(ShowResult result)
	{
		if (result == ShowResult.Skipped)
		{
			OnSkipped(AdsManager.Instance.UISource);
		}
		else if (result == ShowResult.Finished)
		{
			if (_onSuccess != null)
				_onSuccess();
		}
	}

	public static void OnSkipped(GameObject go)
	{
		// Waits one second, then shows the message. With no source element it appears at screen
		// centre.
		AdsManager.Instance.TimedAction(1, () =>
		{
			var message = MainMenuScript.Instance().GetMessagePanel(MainMenuScript.EMsgPanelType.Descr);
			Vector3 pos;
			if (go == null)
				pos = NGUISupport.NGUIToScreen(new Vector3(0.5f, 0.5f, 0f));
			else
			{
				pos = NGUISupport.GetNGUIElementCoordToScreen(go.transform);
				// The message is centred horizontally at the source element's screen height,
				// raised by its half-height extent.
				pos.x = Screen.width >> 1;
				pos.y += NGUIMath.CalculateRelativeWidgetBounds(go.transform).extents.y;
			}
			message.ShowTextOnFingerPush(Localization.Get("SkippedAdText"), pos);
		});
	}

	public bool IsReady()
	{
		return Advertisement.isReady(null);
	}
}
