/*
 * Turns its game object off at Awake when any enabled flag matches the current platform, build
 * mode or device. Each check runs on its own, so any single match hides the object. Trial flags
 * can also subscribe to WindowsPlatform.TrialChanged so the object can change state when trial
 * status changes.
 */
using UnityEngine;

public class ObjectDisabler : MonoBehaviour 
{
	public bool m_DisableOnMobile;
	public bool m_DisableOnWeb;
	public bool m_DisableInEditor;
	public bool m_DisableInFree;
	public bool m_DisableInPaid;
	public bool m_DisableInTrial;
	public bool m_DisableInNotTrial;
	public bool m_DisableOnSlowDevices;
	
	private void Awake()
	{
		// Checks run only if the object is active at Awake; an object already inactive is left
		// alone.
		if (base.gameObject.activeSelf)
		{
			if (m_DisableOnMobile && PlatformSupport.isMobilePlatform)
			{
				gameObject.SetActive(false);
			}
			if (m_DisableOnSlowDevices && PlatformSupport.isMobilePlatform) {
				// A slow device is an iPhone with fewer than 2 cores, or another mobile device
				// with 2 or fewer. For example, a dual-core iPhone counts as fast, and a dual-core
				// Android device counts as slow.
				bool isSlow = false;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				isSlow = SystemInfo.processorCount < 2;
			else isSlow = SystemInfo.processorCount <= 2;
				if (isSlow)
					gameObject.SetActive(false);
			}
			if (m_DisableOnWeb && Application.isWebPlayer)
			{
				gameObject.SetActive(false);
			}
			if (m_DisableInEditor && Application.isEditor)
			{
				gameObject.SetActive(false);
			}
			if (m_DisableInFree && AdsManager.IsAdMode) 
			{
				gameObject.SetActive(false);
			}
			if (m_DisableInPaid && !AdsManager.IsAdMode && PlatformSupport.isMobilePlatform)
			{
				gameObject.SetActive(false);
			}
			if (m_DisableInNotTrial)
			{
				if(!PlatformSupport.IsTrial) 
				{
					gameObject.SetActive(false);
				}
				else
				{
					// The object stays visible during a trial, and the subscription hides it once
					// the trial ends.
					WindowsPlatform.TrialChanged += this.Instance_TrialChanged;
				}
			}
			if (m_DisableInTrial && PlatformSupport.IsTrial) 
			{
				if (WindowsPlatform.Instance)
				{
					// The subscription happens only when a WindowsPlatform instance exists;
					// otherwise the object just stays hidden.
					WindowsPlatform.TrialChanged += this.Instance_TrialChanged;
				}
				gameObject.SetActive(false);
			}
		}

	}

	private void Instance_TrialChanged()
	{
		// Each branch sets the object's state from IsTrial and then unsubscribes, so it responds
		// to one change only. With both flags set, the second branch runs last and its state is
		// kept.
		if (m_DisableInTrial)
		{
			gameObject.SetActive(!PlatformSupport.IsTrial);
			WindowsPlatform.TrialChanged -= this.Instance_TrialChanged;
		}
		if (m_DisableInNotTrial)
		{
			gameObject.SetActive(PlatformSupport.IsTrial);
			WindowsPlatform.TrialChanged -= this.Instance_TrialChanged;
		}
	}

}
