/*
 * Shows rewarded ads through one of two ad providers and pays the player once an ad completes. On
 * device, Start builds an Appodeal or Unity Ads provider depending on _AdsMode. The static
 * ShowBanner checks ad mode and provider readiness, then hands the provider a reward callback. The
 * reward (diamonds or lives) runs _RewardDelaySeconds later through a coroutine on this instance.
 * UISource remembers which UI element the skipped-ad message should appear near.
 */
using System;
using System.Collections;
using UnityEngine;
using ColorGlassesCommon;

public class AdsManager : MonoBehaviour 
{
	public static AdsManager Instance {get; private set;}
	public int _DiamondsForAd = 5;

	[Serializable]
	public enum AdsMode
	{
		None = 0,
		Appodeal,
		UnityAds
	}

	public AdsMode _AdsMode;
	public int _RewardDelaySeconds = 10;

	public string _AppKey;

	public string _UnityAdsID;
	public string _UnityAdsIOS;

	IAdsProvider _provider;

	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		if(Application.isEditor)
			return;
		switch (_AdsMode)
		{
		case AdsMode.Appodeal:
			_provider = new AppodealProvider(_AppKey, gameObject);
			break;
		case AdsMode.UnityAds:
			// The iOS ID is used only on the iPhone player; every other platform gets _UnityAdsID.
			_provider = new UnityAdsProvider(Application.platform == RuntimePlatform.IPhonePlayer ? _UnityAdsIOS : _UnityAdsID);
			break;
		default:
			break;
		}
	}

	public static bool IsAdMode
	{
		// True only on platforms PlatformSupport counts as mobile, or in the editor, and only with
		// an enabled instance whose mode is not None.
		get { return (PlatformSupport.isMobilePlatform || Application.isEditor) && Instance != null && Instance.enabled && Instance._AdsMode != AdsMode.None; }
	}

	public static void ShowBannerForDiamonds(GameObject sourceUI)
	{
		ShowBanner(AddDiamondsImpl, sourceUI);
	}

	public static void ShowBannerForLife()
	{
		ShowBanner(AddLifeImpl);
	}

	static void ShowBanner(Action afterShow, GameObject source = null)
	{
		if (Instance)
			Instance.UISource = source;
		
		// In the editor no ad runs and no reward is paid; the skipped-ad message is shown instead,
		// so the UI flow can be checked without a provider.
		if (Application.isEditor)
		{
			UnityAdsProvider.OnSkipped(source);
			return;
		}

		if (!IsAdMode)
			return;
		if (!IsAdCanBeShown)
		{
			CantDisplayBannerWarning();
			return;
		}

		Instance._provider.ShowAd(afterShow);
	}

	static void AddLifeImpl()
	{
		// Refills lives by MaxLifeCount once the delay ends.
		Instance.TimedAction(Instance._RewardDelaySeconds, () => GameSaver.Instance.IncLife(GameSaver.Instance.MaxLifeCount, FundModReason.Advertising));
	}

	public void TimedAction(int seconds, Action action)
	{
		// The coroutine runs on this component, so if its GameObject is deactivated or destroyed
		// before the delay ends, the reward is dropped.
		StartCoroutine(DelayedActionSR(seconds, action));
	}

	IEnumerator DelayedActionSR(int seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		if (action != null)
			action();
	}

	static void CantDisplayBannerWarning()
	{
		MainMenuScript.Instance().ShowModal(Localization.Get("UnableToShowAds"), null, null, "Diamonds");
	}

	public static bool IsAdCanBeShown
	{
		get
		{ 
			return Instance ? Instance._provider.IsReady() : false; 
		}
	}

	static void AddDiamondsImpl()
	{
		Instance.TimedAction(Instance._RewardDelaySeconds, () =>
			                     {
			// Adds _DiamondsForAd (5 by default) of the diamond fund, saves it and raises the UI
			// funds update.
			CFundsI val = new CFundsI(new CFundI(CGameParamsManager.DiamondsFundName, Instance._DiamondsForAd));
			GameSaver.Instance.ChangeFunds(val, true, FundModReason.Advertising);
			GameSaver.Instance.RaiseFundsChangedUI(val, true);
		});
	}

	public GameObject UISource { get; set; }
}
