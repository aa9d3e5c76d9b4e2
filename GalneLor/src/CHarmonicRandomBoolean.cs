/*
 * Tests whether a point lies on a randomly shaped island. The public overload scales the point
 * into a frame set by the stored width, height and origin shift, then the private overload draws
 * new shape parameters from GalneLorCommon.GetRandom() on every call. It compares a blended
 * distance against two radii that vary with angle. OriginInCenter changes the same fields the
 * constructor set, so it must be called at most once.
 */
using System;

namespace GalneLor
{
	public class CHarmonicRandomBoolean
	{
        public double m_Width;
        public double m_Height;

        public double m_ShiftCenterX;
        public double m_ShiftCenterY;
        
        public double m_IslandFactor = 1.07;

        public CHarmonicRandomBoolean(double in_Width, double in_Height, double in_IslandFactor = 1.07)
        {
            m_Width = in_Width;
            m_Height = in_Height;
            m_IslandFactor = in_IslandFactor;
            OriginIn0();
        }
        

        /// <summary>
        /// Halves the stored size and puts the origin at that half size, so the original rectangle
        /// maps to [-1, 1]; with width 100, X=0 gives -1 and X=100 gives 1. A second call halves
        /// the size again.
        /// </summary>
        public void OriginInCenter()
        {
            m_Width *= 0.5;
            m_Height *= 0.5;
            m_ShiftCenterX = m_Width;
            m_ShiftCenterY = m_Height;
        }


        public void OriginIn0()
        {
            m_ShiftCenterX = 0;
            m_ShiftCenterY = 0;
        }


        public bool IsLandShape(float X, float Y)
        {
            Vector2Ddbl vPoint = new Vector2Ddbl((X - m_ShiftCenterX) / m_Width, (Y - m_ShiftCenterY) / m_Height);
            return IsLandShape(vPoint);
        }


        bool IsLandShape(Vector2Ddbl point)
        {
            // Next excludes its upper bound, so bumpCount is 1..5.
            int bumpCount        = GalneLorCommon.GetRandom().Next(1, 6);
            double startAngle    = GalneLorCommon.GetRandom().NextDouble() * 2 * Math.PI;
            double bayDirection  = GalneLorCommon.GetRandom().NextDouble() * 2 * Math.PI;
            double bayHalfWidth  = GalneLorCommon.GetRandom().Next(2, 7) / 10.0; //0.2 .. 0.6

            double angle = Math.Atan2(point.y, point.x);
            // Averages the max-axis norm and the Euclidean length, so the contours fall between a
            // square and a circle; point (0.6, 0.8) gives 0.5·(0.8 + 1.0) = 0.9.
            double length = 0.5 * (Math.Max(Math.Abs(point.x), Math.Abs(point.y)) + point.Length());
            // r1 stays within [0.1, 0.9] and r2 within [0.5, 0.9].
            double r1 = 0.5 + 0.4 * Math.Sin(startAngle + bumpCount * angle + Math.Cos((bumpCount + 3) * angle));
            double r2 = 0.7 - 0.2 * Math.Sin(startAngle + bumpCount * angle - Math.Sin((bumpCount + 2) * angle));
            // Atan2 lies in [-π, π] while bayDirection lies in [0, 2π), so the ±2π shifts catch
            // the wrap-around.
            if (Math.Abs(angle - bayDirection) < bayHalfWidth || Math.Abs(angle - bayDirection + Math.PI * 2) < bayHalfWidth || Math.Abs(angle - bayDirection - Math.PI * 2) < bayHalfWidth)
            {
                // Inside the bay, land remains only for length < 0.2, because the ring test below
                // needs a length above 0.2·factor and below 0.2.
                r1 = r2 = 0.2;
            }

            // Land is the core inside r1 plus a ring from r1·m_IslandFactor to r2. The ring is
            // empty wherever r1·m_IslandFactor ≥ r2.
            return (length < r1 || (length > r1 * m_IslandFactor && length < r2));
        }
	}
}
