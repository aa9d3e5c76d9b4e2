/*
 * Platform helpers. Mobile detection also counts Windows Store and Windows Phone players. OpenURL
 * ignores empty URLs and, in the web player, asks the page to open the link. IsTrial is hard-coded
 * false.
 */
using UnityEngine;

public static class PlatformSupport
{
	public static bool isMobilePlatform
	{
		get
		{
			if (Application.isMobilePlatform)
				return true;
			switch (Application.platform)
			{
			case RuntimePlatform.MetroPlayerX86:
			case RuntimePlatform.MetroPlayerX64:
			case RuntimePlatform.MetroPlayerARM:
			case RuntimePlatform.WP8Player:
				return true;
			}
			return false;
		}
	}

	public static void OpenURL(string url)
	{
		if (string.IsNullOrEmpty(url))
			return;
		if (Application.isWebPlayer) {
			// The page opens the link in a new tab, so the game stays.
			Application.ExternalCall("window.open", url, "_blank");
		}
		else
			Application.OpenURL(url);
	}

	public static bool IsTrial
	{
		get { return false;
		}
	}

	public static void RequestAppPurchase()
	{
	}
}
