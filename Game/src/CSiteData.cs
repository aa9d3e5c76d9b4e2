/*
 * Per-site data for a Voronoi site, linking the site to the polygon script that shows its area.
 */
using GalneLor;
using UnityEngine;

public class CSiteData
{
    private readonly CVoronoiSite m_Site;

    public VoronoiPoligonScript m_AreaScript;

    public CSiteData(CVoronoiSite in_S)
    {
        m_Site = in_S;
    }

    /// <summary>
    /// Needs m_AreaScript to be assigned first, because it reads the color index from it.
    /// </summary>
    public override string ToString()
    {
        return string.Format(@"pnt: {0}, clr_ind {1}", m_Site.m_Point, m_AreaScript.GetColorIndex());
    }
}
