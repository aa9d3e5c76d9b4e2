using System;

/// <summary>
/// One rewarded-ads network, chosen by AdsManager.
/// </summary>
public interface IAdsProvider
{
	void ShowAd(Action onSuccess);
	bool IsReady();
}
