/*
 * Extension methods that lazily attach a CSiteData to a Voronoi site and read the world position
 * of its area.
 */
using UnityEngine;

using GalneLor;

public static class CVoronoiSite_Extension
{
	/// <summary>
	/// The first call creates and stores the data, and later calls return that same object.
	/// </summary>
	public static CSiteData GetData(this CVoronoiSite in_Site)
	{
		if (in_Site.m_CustomData == null)
		{
			in_Site.m_CustomData = new CSiteData(in_Site);
		}

		return (CSiteData)in_Site.m_CustomData;
	}

	public static Vector3 GetWorldCenter(this CVoronoiSite in_Site)
	{
		// Unlike GetData, this creates nothing, so the site must already hold a CSiteData with
		// m_AreaScript set.
		return ((CSiteData)in_Site.m_CustomData).m_AreaScript.gameObject.transform.position;
	}
}
