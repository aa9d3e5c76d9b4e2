/*
 * Circle with a center and radius, exposing bounding edges, point containment and two segment
 * tests. Intersect only answers whether the segment comes strictly inside the circle. GetIntersect
 * finds the nearest crossing with t in [0, ioT], writes it to ioT and matches the shape of
 * CPlaneGrid's intersection callback.
 */
using System;

namespace GalneLor
{
    public class Circle2Df
    {
        Vector2Df m_Center;
        float m_Radius;


        public Vector2Df center
        {
            get { return m_Center; }
        }


        public float radius
        {
            get { return m_Radius; }
            // The setter clamps negatives to 0; the constructors store the radius as given.
            set { m_Radius = Math.Max(0, value); }
        }


        public float left
        {
            get { return m_Center.x - m_Radius; }
        }


        public float top
        {
            get { return m_Center.y - m_Radius; }
        }


        public float right
        {
            get { return m_Center.x + m_Radius; }
        }


        public float bottom
        {
            get { return m_Center.y + m_Radius; }
        }


        public Circle2Df(Circle2Df inCircle)
        {
            m_Center = new Vector2Df(inCircle.center);
            m_Radius = inCircle.radius;
        }


        public Circle2Df(Vector2Df center, float radius)
        {
            m_Center = new Vector2Df(center);
            m_Radius = radius;
        }


        public Circle2Df( float in_PosX, float in_PosY, float radius)
        {
            m_Center = new Vector2Df(in_PosX, in_PosY);
            m_Radius = radius;
        }


        public override string ToString()
        {
            return string.Format("{0}, r:{1}", m_Center.ToString(), m_Radius.ToString("F2"));
        }


        public void ChangePosition(float in_fX, float in_fY)
        {
            m_Center.x = in_fX;
            m_Center.y = in_fY;
        }


        public void ChangePosition(Vector2Df inNewCenter)
        {
            // Stores the given vector as is, whereas the constructors build a new Vector2Df.
            m_Center = inNewCenter;
        }


        public void ShiftPosition(Vector2Df inShift)
        {
            m_Center += inShift;
        }


        public float GetRadiusPow2()
        {
            return m_Radius * m_Radius;
        }


        public bool IsInside(Vector2Df inPoint)
        {
            return Vector2Df.DistancePow2(inPoint, m_Center) <= GetRadiusPow2();
        }


        /// <summary>
        /// With P(t) = start + t·(end − start), the squared distance to the center is A·t² + B·t +
        /// C, and C &lt; 0 means the start is inside. The minimum over [0, 1] lies at t = 0 when -B
        /// &lt; 0, at the vertex -B/(2A) when that is below 1, and otherwise at t = 1. Strict
        /// comparisons mean merely touching is no hit. For a zero-length segment only the last test
        /// applies, reducing to C &lt; 0.
        /// </summary>
        public bool Intersect(Vector2Df inStart, Vector2Df inEnd)
        {
            float fOX = inStart.x - center.x;
            float fOY = inStart.y - center.y;
            float fPX = inEnd.x - center.x;
            float fPY = inEnd.y - center.y;
            float fAnX = fPX - fOX;
            float fAnY = fPY - fOY;
            float fA = fAnX * fAnX + fAnY * fAnY;
            float fB = 2 * (fOX * fAnX + fOY * fAnY);
            float fC = fOX * fOX + fOY * fOY - radius * radius;

            if (-fB < 0)
            {
                return fC < 0;
            }

            if (-fB < 2 * fA)
            {
                return 4 * fA * fC - fB * fB < 0;
            }

            return fA + fB + fC < 0;
        }


        /// <summary>
        /// Solves A·t² + B·t + C = 0 and keeps roots in [0, ioT]. For center (0,0), r = 1 and
        /// segment (-2,0)→(2,0): A = 16, B = -16, C = 3, D = 64, t1 = 0.75, t2 = 0.25, so ioT
        /// becomes 0.25. When starting inside, only the exit root is non-negative.
        /// </summary>
        public bool GetIntersect(Vector2Df inStart, Vector2Df inEnd, ref float ioT)
        {
            float fOX = inStart.x - center.x;
            float fOY = inStart.y - center.y;
            float fPX = inEnd.x - center.x;
            float fPY = inEnd.y - center.y;
            float fAnX = fPX - fOX;
            float fAnY = fPY - fOY;
            float fA = fAnX * fAnX + fAnY * fAnY;
            float fB = 2 * (fOX * fAnX + fOY * fAnY);
            float fC = fOX * fOX + fOY * fOY - radius * radius;

            float D = (fB * fB - 4 * fA * fC);
            if (D < 0)
            {
                return false;
            }

            float t1 = (-fB + (float)Math.Sqrt(D)) / (2 * fA);
            float t2 = (-fB - (float)Math.Sqrt(D)) / (2 * fA);

            bool b1 = t1 >= 0 && t1 <= ioT;
            bool b2 = t2 >= 0 && t2 <= ioT;

            if (!b1 && !b2)
            {
                return false;
            }

            if (b1 && b2)
            {
                ioT = Math.Min(t1, t2);
                return true;
            }
            else
            {
                ioT = b1 ? t1 : t2;
                return true;
            }
        }
    }
}
