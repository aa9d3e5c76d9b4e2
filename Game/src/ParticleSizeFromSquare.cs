/*
 * Sizes particles from a Voronoi cell's area as coefficient × ln(1 + √area), plus a dispersion of
 * 20% of that size by default. An area of 100 with coefficient 1 gives ln 11 ≈ 2.4.
 */
using UnityEngine;
using GalneLor;

public class ParticleSizeFromSquare : MonoBehaviour
{
	public float m_AreaSizeKoeff = 1f;
	public float m_AreaSizeKoeffDispersion = 0.2f;

	public void SetSite(CVoronoiSite site)
	{
		float fSize = m_AreaSizeKoeff * Mathf.Log(1f + Mathf.Sqrt(MFGeometry_Float.GetPolygonArea(site.GetPoligonEnumerator())));
		float fDispersion = m_AreaSizeKoeffDispersion * fSize;
		ParticleSystem ps = GetComponent<ParticleSystem>();
		ps.startSize = fSize + GameLogicScript.GetDispersion(fDispersion);
	}
}
