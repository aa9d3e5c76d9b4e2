/*
 * Immutable value holding a push's screen position, the world position of the pushed site and that
 * site's color index, all exposed through read-only properties.
 */
using UnityEngine;

public struct SPushInfo
{
    private readonly Vector3 m_PushScreenPos;
    private readonly Vector3 m_SiteWorldPos;
    private readonly int m_ColorIndex;

    public SPushInfo(Vector3 mPushScreenPos, Vector3 mSiteWorldPos, int mColorIndex)
    {
        m_PushScreenPos = mPushScreenPos;
        m_SiteWorldPos = mSiteWorldPos;
        m_ColorIndex = mColorIndex;
    }

    public Vector3 PushScreenPos { get { return m_PushScreenPos; } }
    public Vector3 SiteWorldPos { get { return m_SiteWorldPos; } }
    public int ColorIndex { get { return m_ColorIndex; } }
}
