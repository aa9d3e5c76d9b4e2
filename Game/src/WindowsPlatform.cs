/*
 * Singleton exposing a static TrialChanged event, raised only when it has subscribers.
 */
using System;
using UnityEngine;

public class WindowsPlatform : MonoBehaviour
{
	public static WindowsPlatform Instance { get; private set; }

	public static event Action TrialChanged;
	bool _isTrial;

	void Awake ()
	{
		Instance = this;
	}

	void LicenseInformation_LicenseChanged ()
	{
	}

	void RaiseLicenseChangedEvent()
	{
		if (TrialChanged != null)
			TrialChanged();
	}
}
