using UnityEngine;

using GalneLor;

public static class CVoronoiSite_Extension
{
	/// <summary>
	/// Creates and caches the site's data on first access.
	/// </summary>
	public static CSiteData GetData(this CVoronoiSite in_v)
	{
		if (in_v.m_CustomData == null)
		{
			CSiteData r = new CSiteData(in_v);
			in_v.m_CustomData = r;
		}

		return (CSiteData)in_v.m_CustomData;
	}

	public static Vector3 GetWorldCenter(this CVoronoiSite in_v)
	{
		// Needs data already attached, with m_AreaScript set.
		return ((CSiteData)in_v.m_CustomData).m_AreaScript.gameObject.transform.position;
	}
}
