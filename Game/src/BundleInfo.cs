/*
 * Holds build version data and rewrites server URLs to point at versioned hosts or folders.
 */
using UnityEngine;

public class BundleInfo : MonoBehaviour
{
	public static BundleInfo Instance { get; set; }

	public string bundleVersion;
	public int bundleCode;
	public VersioningType m_VersioningSupport;
	public bool retargetAndroidIcons;
	public bool isFreeVersion;

	public enum VersioningType
	{
		None,
		Domain,
		Folder
	}

	void Awake()
	{
		Instance = this;
	}

	public static string ApplyVersioningInfo(string serverPath)
	{
		BundleInfo bundleInfo = Instance;
		if (bundleInfo == null)
			return serverPath;

		switch (bundleInfo.m_VersioningSupport)
		{
		case VersioningType.Domain:
			int firstPointPosition = serverPath.IndexOf('.');
			// The version goes before the first dot of the path, e.g. "host.name/" with version
			// "1.4.7" becomes "host-1-4.name/".
			return serverPath.Insert(firstPointPosition, "-" + bundleInfo.GetTwoNumberVersion());
		case VersioningType.Folder:
			return serverPath + bundleInfo.bundleVersion + "/";
		default:
			return serverPath;
		}
	}

	string GetTwoNumberVersion()
	{
		// Finds the second dot. For "1.4.7" that is index 3, giving "1.4". "1.4" or "1" have no
		// second dot and are returned whole, with dots then replaced by dashes.
		int pointPosition = -1;
		for (int i = 0; i != 2; ++i)
			pointPosition = bundleVersion.IndexOf('.', pointPosition + 1);

		string ver = pointPosition != -1 ? bundleVersion.Substring(0, pointPosition) : bundleVersion;
		return ver.Replace('.', '-');
	}

}
