/*
 * Double-precision 2D geometry helpers: orientation tests, line and segment crossings, ray hits on
 * a rectangle, circumcircle centers, polygon tests and measures, and a principal-axis line fit.
 * The polygon routines share one traversal: they advance a fresh enumerator once to take the first
 * vertex, then walk each edge and wrap back to that vertex. IsIntersectSegments is built from
 * GetCCWSegments. GetLine2DApproximation chains GetCenterOfPoints, a scatter matrix and Jacobi,
 * whose eigenvectors come back as matrix columns. No state is kept between calls.
 */
using System;
using System.Collections.Generic;


namespace GalneLor
{
	public static class MFGeometry_Double
	{
        /// <summary>
        /// The comparison is strict, so a difference of exactly in_fEpsilon counts as unequal. The
        /// default of 1e-10 is absolute: it is coarse for tiny magnitudes, and for very large
        /// magnitudes it reduces to exact equality.
        /// </summary>
        public static bool IsEqualDouble(double in_Value1, double in_Value2, double in_fEpsilon = 1E-10)
        {
            return System.Math.Abs(in_Value1 - in_Value2) < in_fEpsilon;
        }

        /// <summary>
        /// P0 is the first point on the segment
        /// P1 is the end point (second point) on the segment
        /// </summary>
        public static int GetCCWSegments(Vector2Ddbl P0, Vector2Ddbl P1, Vector2Ddbl P2, bool PlusOneOnZeroDegrees)
        {
            // Returns the sign of the cross product (P1-P0) x (P2-P0): 1 when P2 is
            // counterclockwise of P0->P1 (y up) and -1 when it is clockwise. For a collinear P2, a
            // point behind P0 gives -1, a point beyond P1 gives 1 only if PlusOneOnZeroDegrees,
            // and a point on the segment, endpoints included, gives 0. With P0=(0,0) and P1=(2,0):
            // P2=(1,1) gives 1, (-1,0) gives -1, (3,0) gives 1 or 0 depending on the flag, and
            // (1,0) gives 0.
            double offsetX = P1.x - P0.x;
            double toP2X = P2.x - P0.x;
            double offsetY = P1.y - P0.y;
            double toP2Y = P2.y - P0.y;
            double vecMultRes1 = offsetX * toP2Y;
            double vecMulRes2 = offsetY * toP2X;
            if (vecMultRes1 > vecMulRes2) return 1;
            if (vecMultRes1 < vecMulRes2) return -1;
            // From here the points are collinear. A negative component product means P2 lies on
            // the far side of P0 from P1.
            if (offsetX * toP2X < 0 || offsetY * toP2Y < 0) return -1;
            // Squared lengths are compared, so no square root is needed. P2 being farther from P0
            // than P1 means it lies past the end of the segment.
            if (offsetX * offsetX + offsetY * offsetY < toP2X * toP2X + toP2Y *toP2Y)
            {
                if (PlusOneOnZeroDegrees) return 1;
            }
            return 0;
        }

		/// <summary>
		/// Segments must intersect, otherwise false is returned.
		/// <para>
		/// P11 is the first point on the first segment
		/// P12 is the end point (second point) on the first segment
		/// </para>
		/// <para>
		/// P21 is the first point on the second segment
		/// P22 is the end point (second point) on the second segment
		/// </para>
		/// </summary>
        public static bool IsIntersectSegments(Vector2Ddbl P11, Vector2Ddbl P12, Vector2Ddbl P21, Vector2Ddbl P22)
		{
            // Each pair of calls rejects when both endpoints of one segment lie strictly on the
            // same side of the other segment's line. Passing true makes collinear points past the
            // far end count as 1. So collinear disjoint segments such as (0,0)-(1,0) and
            // (2,0)-(3,0) give 1*1 and are rejected, while touching or overlapping ones produce a
            // 0 and pass.
            if (GetCCWSegments(P11, P12, P21, true) * GetCCWSegments(P11, P12, P22, true) > 0) return false;
            if (GetCCWSegments(P21, P22, P11, true) * GetCCWSegments(P21, P22, P12, true) > 0) return false;

            // Both tests passed: the segments cross, touch at an endpoint or overlap collinearly.
            return true;
		}

        /// <summary>
        /// Intersects the infinite lines P11 + t*(P12-P11) and P21 + u*(P22-P21). Neither t nor u
        /// is bounded to 0..1, so the point may lie outside either segment. Parallel or coincident
        /// lines return false and leave vUnkown. Axis-aligned directions are handled first so that
        /// no division is by a zero component.
        /// </summary>
        public static bool GetIntersectionPoint(Vector2Ddbl P11, Vector2Ddbl P12, Vector2Ddbl P21, Vector2Ddbl P22, out Vector2Ddbl out_CrossPoint)
        {
            out_CrossPoint = Vector2Ddbl.vUnkown;
            double x1 = P11.x;
            double y1 = P11.y;
            double x2 = P21.x;
            double y2 = P21.y;
            double dx1 = P12.x - P11.x;
            double dy1 = P12.y - P11.y;
            double dx2 = P22.x - P21.x;
            double dy2 = P22.y - P21.y;

            // NaN marks an unsolved parameter. Each branch sets at most one of them, and the point
            // is built from whichever one is set.
            double t = double.NaN;
            double u = double.NaN;
            if (dx1 == 0)
            {
                if (dx2 == 0)
                    return false;
                // The first line is vertical at x1, so u is where the second line reaches that x.
                u = (x1 - x2) / dx2;
            }
            else if (dy1 == 0)
            {
                if (dy2 == 0)
                    return false;
                // The first line is horizontal at y1, so u is where the second line reaches that
                // height.
                u = (y1 - y2) / dy2;
            }
            else if (dx2 == 0)
            {
                if (dx1 == 0)
                    return false;
                // The second line is vertical at x2, so t is solved on the first line instead.
                t = (x2 - x1) / dx1;
            }
            else if (dy2 == 0)
            {
                if (dy1 == 0)
                    return false;
                // The second line is horizontal at y2, so t is solved from the heights.
                t = (y2 - y1) / dy1;
            }
            else
            {
                // General case: substitute the first line's slope dy1/dx1 into the second line's
                // parametric form and solve for u. Parallel lines divide by zero and do not cross.
                u = (y1 + x2 * dy1 / dx1 - x1 * dy1 / dx1 - y2) / (dy2 - dx2 * dy1 / dx1);
                // Coincident lines give 0/0, which is NaN rather than infinity, and fall through
                // to the final return false. Example: (0,0)-(2,2) against (0,2)-(2,0) gives
                // u=(0+0-0-2)/(-2-2)=0.5, so the point is (1,1).
                if (double.IsInfinity(u))
                    return false;
            }

            if (!double.IsNaN(t))
            {
                out_CrossPoint = new Vector2Ddbl(x1 + t * dx1, y1 + t * dy1);
                return true;
            }
            else if (!double.IsNaN(u))
            {
                out_CrossPoint = new Vector2Ddbl(x2 + u * dx2, y2 + u * dy2);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// P11 and P12 define a line, out_Y is where it crosses the vertical line x = in_X.
        /// </summary>
        /// <returns>
        /// false if the line is vertical
        /// </returns>
        public static bool GetIntersectionPointVert(Vector2Ddbl P11, Vector2Ddbl P12, double in_X, out double out_Y)
        {
            out_Y = 0.0;
            double offsetX = P12.x - P11.x;
            double offsetY = P12.y - P11.y;
            // A vertical line returns false with out_Y left at 0. A horizontal line answers P11.y
            // for any in_X.
            if (offsetX == 0) return false;
            if (offsetY == 0)
            {
                out_Y = P11.y;
                return true;
            }

			// Here t scales along P11->P12. For P11=(0,0), P12=(2,4) and in_X=1: t=0.5 and
			// out_Y=2.
			double t = (in_X - P11.x) / offsetX;
            out_Y = P11.y + t * offsetY;

            return true;
        }

        /// <summary>
        /// P11 and P12 define a line, out_X is where it crosses the horizontal line through P21.
        /// </summary>
        /// <returns>
        /// false if the line is horizontal
        /// </returns>
        public static bool GetIntersectionPointHor(Vector2Ddbl P11, Vector2Ddbl P12, Vector2Ddbl P21, double in_Y, out double out_X)
        {
			out_X = 0.0;
			double offsetX = P12.x - P11.x;
            double offsetY = P12.y - P11.y;
			// A horizontal line returns false with out_X left at 0. A vertical line answers P11.x.
			if (offsetY == 0) return false;
			if (offsetX == 0)
            {
                out_X = P11.x;
                return true;
            }

            // The target height is read from P21.y. For P11=(0,0), P12=(2,4) and P21.y=2: t=0.5
            // and out_X=1.
            double t = (P21.y - P11.y) / offsetY;
			out_X = P11.x + t * offsetX;

            return true;
        }

        /// <summary>
        /// Finds where a ray, limited to parameters in_fMinT..in_fMaxT, meets the rectangle
        /// boundary. Each hit is appended with its wall to out_IntersectPoints, which is not
        /// cleared first. Each wall's line is solved for its parameter. A candidate point is kept
        /// only if the rectangle contains it within a 1e-06 tolerance, so hits on a wall's
        /// extension outside the rectangle are dropped.
        /// </summary>
        public static void GetIntersectRayRect(Vector2Ddbl in_vFrom, Vector2Ddbl in_vDirection, Rect2Df in_Rect, double in_fMinT, double in_fMaxT, List<Pair<RectWall, Vector2Ddbl>> out_IntersectPoints)
		{
			List<Pair<RectWall, double>> fPs = new List<Pair<RectWall, double>>();

            // A zero direction component divides by zero. Walls parallel to the ray then get an
            // infinite parameter, or NaN when the origin lies on that wall's line.
            double fLeftT   = (in_Rect.left		- in_vFrom.x) / in_vDirection.x;
            double fRightT   = (in_Rect.right - in_vFrom.x) / in_vDirection.x;
            double fTopT  = (in_Rect.top		- in_vFrom.y) / in_vDirection.y;
            double fBottomT = (in_Rect.bottom - in_vFrom.y) / in_vDirection.y;

			fPs.Add(new Pair<RectWall, double>(RectWall.Left, fLeftT));
			fPs.Add(new Pair<RectWall, double>(RectWall.Right, fRightT));
			fPs.Add(new Pair<RectWall, double>(RectWall.Top, fTopT));
			fPs.Add(new Pair<RectWall, double>(RectWall.Bottom, fBottomT));

			// Sort by absolute t
            fPs.Sort(delegate(Pair<RectWall, double> x, Pair<RectWall, double> y)
            {
                // Sorting is by magnitude, not by signed value, so with a negative in_fMinT a hit
                // at t=-1 comes before one at t=2. List.Sort is not stable, so equal magnitudes
                // may come in either order.
                double fAbsX = x.Item2;
                if (fAbsX < 0f)
                {
                    fAbsX = -x.Item2;
                }
                double fAbsY = y.Item2;
                if (fAbsY < 0f)
                {
                    fAbsY = -y.Item2;
                }
                return fAbsX.CompareTo(fAbsY);
            });

			// Take all points within the min..max range, based on the 4 walls
			fPs.ForEach(
                delegate (Pair<RectWall, double> fT)
				{
					// Both bounds are inclusive.
					if (fT.Item2 < in_fMinT || fT.Item2 > in_fMaxT)
						return;

					Vector2Ddbl vCross = Vector2Ddbl.GetPointAlongRay(in_vFrom, in_vDirection, fT.Item2);
					if (in_Rect.Contains(vCross, 1e-06f))
                    {
						// A ray through a corner can reach the same point via two walls. Only the
						// first wall in sorted order, or an entry already in the list, is kept for
						// that point.
						int iIndex = out_IntersectPoints.FindIndex((cp) => cp.Item2.Equals(vCross));
                        if (iIndex == -1)
                            out_IntersectPoints.Add(new Pair<RectWall, Vector2Ddbl>(fT.Item1, vCross));
                    }															
				});
        }

        /// <summary>
        /// Intersects the perpendicular bisectors of AC and BC. It throws when any two points
        /// compare equal. Distinct collinear points make the bisectors parallel, so the division
        /// below yields non-finite coordinates instead of an exception.
        /// </summary>
        public static Vector2Ddbl CircumCircleCenter(Vector2Ddbl A, Vector2Ddbl B, Vector2Ddbl C)
        {
            if (A == B || B == C || A == C)
                throw new Exception("Need three different points!");

            // (xA,yA) is the midpoint of AC and (xB,yB) is the midpoint of BC.
            double xA = (A.x + C.x) / 2;
            double yA = (A.y + C.y) / 2;
            double xB = (B.x + C.x) / 2;
            double yB = (B.y + C.y) / 2;

            double SCr01;
            double SCr02;
            double SCr11;
            double SCr12;

            // Direction of AC's bisector, perpendicular to C-A. It is horizontal (1,0) when AC is
            // vertical, and otherwise ((C.y-A.y)/(A.x-C.x), 1), whose dot product with C-A is
            // zero.
            if (A.x == C.x)
            {
                SCr01 = 1;
                SCr02 = 0;
            }
            else
            {
                SCr01 = (C.y - A.y)/(A.x - C.x);
                SCr02 = 1;
            }

            // BC's bisector direction by the same rule with the opposite sign: (-1,0) or
            // ((B.y-C.y)/(B.x-C.x), -1).
            if (B.x == C.x)
            {
                SCr11 = -1;
                SCr12 = 0;
            }
            else
            {
                SCr11 = (B.y - C.y) / (B.x - C.x);
                SCr12 = -1;
            }

            // Cramer's rule solves midAC + k*dirAC = midBC + m*dirBC, keeping only k. For A=(0,0),
            // B=(2,0), C=(0,2): the midpoints are (0,1) and (1,1) and the directions (1,0) and
            // (-1,-1). Then k=(-1*1-(-1)*0)/(1*-1-(-1)*0)=1, so the center is (1,1).
            double k = (SCr12 * (xB - xA) - SCr11 * (yB - yA)) / (SCr01 * SCr12 - SCr11 * SCr02);
            return new Vector2Ddbl(xA+k*SCr01,yA+k*SCr02);
        }

        /// <summary>
        /// Zero, including -0.0, counts as non-negative, so 0 and 5 match but 0 and -5 do not.
        /// </summary>
        public static bool IsEqualSign(double f1, double f2)
        {
            bool bL = f1 < 0.0;
            bool bR = f2 < 0.0;
            return bL == bR;
        }

        /// <summary>
        /// Even-odd test that casts a ray from in_Pnt toward +x and counts edge crossings. The
        /// enumerator must be positioned before its first element. An empty enumerator is not
        /// checked.
        /// </summary>
        public static bool IsPntInPolygon(IEnumerator<Vector2Ddbl> in_Poligon, Vector2Ddbl in_Pnt)
        {
            uint oddCross = 0;
            in_Poligon.MoveNext();
            Vector2Ddbl firstPoint = in_Poligon.Current;
            Vector2Ddbl currPoint = in_Poligon.Current;
            // The walk ends after the edge that reaches a vertex comparing equal to the first one.
            // A list that repeats the first vertex at its end still closes correctly, but an equal
            // vertex in the middle ends the walk early.
            do
            {
                Vector2Ddbl lastPoint = currPoint;
                if (in_Poligon.MoveNext())
                {
                    currPoint = in_Poligon.Current;
                }
                else
                {
                    currPoint = firstPoint;
                }
                double deltaPrevY = lastPoint.y - in_Pnt.y;
                double deltaY = currPoint.y - in_Pnt.y;
                // Skips edges that do not straddle the horizontal line through in_Pnt. Since zero
                // counts as non-negative, a vertex exactly at in_Pnt.y is treated as above it, so
                // a ray through a vertex is counted once, not twice.
                if (IsEqualSign(deltaPrevY, deltaY))
                {
                    continue;
                }
                // Both endpoints lie right of the point, so the crossing does too.
                if ((in_Pnt.x < lastPoint.x) && (in_Pnt.x < currPoint.x))
                {
                    oddCross++;
                }
                else if ((in_Pnt.x <= lastPoint.x) || (in_Pnt.x <= currPoint.x))
                {
                    // In this mixed case, cross equals edgeDeltaY times (crossing x minus
                    // in_Pnt.x). Equal signs therefore mean the crossing lies right of the point;
                    // a crossing exactly at the point counts only when edgeDeltaY is positive.
                    double edgeDeltaY = currPoint.y - lastPoint.y;
                    double cross = lastPoint.x * edgeDeltaY - deltaPrevY * (currPoint.x - lastPoint.x) - edgeDeltaY * in_Pnt.x;
                    if (IsEqualSign(cross, edgeDeltaY))
                    {
                        oddCross++;
                    }
                }
            }while (currPoint != firstPoint);

            // An odd count means inside. For the square (0,0),(2,0),(2,2),(0,2) and point (1,1),
            // only edge (2,0)-(2,2) straddles y=1 with both x beyond 1. The count is 1, so the
            // result is true.
            return ((oddCross & 0x00000001) != 0);
        }

        /// <summary>
        /// Shoelace centroid: each edge adds its cross term to the area sum and weights its summed
        /// endpoint coordinates by that term. Orientation cancels, because the numerator and the
        /// area carry the same sign. A zero-area polygon divides by zero.
        /// </summary>
        public static Vector2Ddbl GetPolygonCentroid(IEnumerator<Vector2Ddbl> in_Poligon)
        {
            in_Poligon.MoveNext();
            Vector2Ddbl firstPoint = in_Poligon.Current;
            Vector2Ddbl currPoint = in_Poligon.Current;

            double CxSum = 0.0;
            double CySum = 0.0;
            double AreaSum = 0.0;
            Vector2Ddbl lastPoint;
            do
            {
                lastPoint = currPoint;
                if (in_Poligon.MoveNext())
                {
                    currPoint = in_Poligon.Current;
                }
                else
                {
                    currPoint = firstPoint;
                }
                double area = lastPoint.x * currPoint.y - currPoint.x * lastPoint.y;
                CxSum += (lastPoint.x + currPoint.x) * area;
                CySum += (lastPoint.y + currPoint.y) * area;
                AreaSum += area;
            }
            while (currPoint != firstPoint);
            AreaSum /= 2;
            // For the square (0,0),(2,0),(2,2),(0,2), the cross terms 0,4,4,0 give area 4 and
            // CxSum 4*4+2*4=24. So Cx=24/(6*4)=1, and likewise Cy=1.
            return new Vector2Ddbl(CxSum / (6.0 * AreaSum), CySum / (6.0 * AreaSum));
        }

        /// <summary>
        /// Trapezoid form of the shoelace sum, returning a signed area. Counterclockwise vertices
        /// (y up) give a negative value, the opposite sign to the area sum in GetPolygonCentroid.
        /// The square (0,0),(2,0),(2,2),(0,2) gives terms 0,0,-8,0, so the result is -4.
        /// </summary>
        public static double GetPolygonArea(IEnumerator<Vector2Ddbl> in_Poligon)
        {
            in_Poligon.MoveNext();
            Vector2Ddbl firstPoint = in_Poligon.Current;
            Vector2Ddbl currPoint = in_Poligon.Current;

            double AreaSum = 0.0;
            Vector2Ddbl lastPoint;
            do
            {
                lastPoint = currPoint;
                if (in_Poligon.MoveNext())
                {
                    currPoint = in_Poligon.Current;
                }
                else
                {
                    currPoint = firstPoint;
                }
                double area = (currPoint.x - lastPoint.x) * (currPoint.y + lastPoint.y);
                AreaSum += area;
            }
            while (currPoint != firstPoint);
            AreaSum /= 2;

            return AreaSum;
        }


        /// <summary>
        /// Returns null if the enumerator is empty.
        /// </summary>
        public static Vector2Ddbl GetCenterOfPoints(IEnumerator<Vector2Ddbl> in_Points)
        {
            double sumX = 0;
            double sumY = 0;
            int iPntCount = 0;

            // Reset is called first, so the enumerator must support it; C# iterator methods throw
            // NotSupportedException. Any position the caller left it at is ignored.
            in_Points.Reset();
            while (in_Points.MoveNext())
            {
                sumX += in_Points.Current.x;
                sumY += in_Points.Current.y;
                iPntCount++;
            }

			if (iPntCount < 1)
				return null;

			return new Vector2Ddbl(sumX / iPntCount, sumY / iPntCount);
        }

        /// <summary>
        /// Jacobi algoritm intensively used in solution of eigenvalue problem in 2 dim, but rarely
        /// used in others.
        /// </summary>
        public static int Jacobi(int in_iDimension, double[,] io_ppfMatrix, double[] out_pfEigenvalues, double[,] out_ppfEigenvectors)
        {
			// Cyclic Jacobi diagonalisation of a symmetric matrix. Only the strict upper triangle
			// of io_ppfMatrix is read and overwritten, and it is driven toward zero; the diagonal
			// is never written. The running diagonal lives in out_pfEigenvalues. AJacobi holds the
			// diagonal at the start of each sweep and BJacobi the changes made during it.
			// Eigenvectors end up as unsorted columns of out_ppfEigenvectors, and the return value
			// is the number of rotations performed.
			double[] AJacobi = new double[in_iDimension];
			double[] BJacobi = new double[in_iDimension];

			int opn_i;/*counters*/
			int opn_j;   
			int opn_ip,opn_iq;
			double opn_tresh,opn_theta,opn_tau,opn_t,opn_sm,opn_s,opn_h,opn_g,opn_c;
			int opn_nrot;/*number of Jacobi rotations*/
			for(opn_ip=in_iDimension-1; opn_ip>=0; opn_ip--)
			{
				/*initial values - just fill the matrices*/
				BJacobi[opn_ip]=0.0;
				AJacobi[opn_ip]=out_pfEigenvalues[opn_ip]=io_ppfMatrix[opn_ip, opn_ip];
				for(opn_iq=in_iDimension-1; opn_iq>=0; opn_iq--)
					out_ppfEigenvectors[opn_ip, opn_iq]=(opn_ip==opn_iq ? 1.0f : 0.0f);
			}
			opn_nrot=0;
			// At most 50 sweeps are run. The loop ends early only when the off-diagonal sum is
			// exactly zero.
			for(opn_i=0;opn_i<50;opn_i++)
			{
				/*iterations: 50 steps should be enough for 2-dim objects*/
				opn_sm=0.0;
				for(opn_ip=in_iDimension-1; opn_ip>=0; opn_ip--)
				{
					/*sum of the off-diagonal elements*/
					for(opn_iq=in_iDimension-1;opn_iq>opn_ip; opn_iq--)
						opn_sm+=System.Math.Abs(io_ppfMatrix[opn_ip, opn_iq]);
				}
				if(opn_sm==0.0)
					break; /* the elements are 0.0 - nothing to rotate - quit*/
				// During the first three sweeps, only elements above 0.2*sm/n² are rotated; for
				// n=2 and sm=1 that is 0.05. Later sweeps use a threshold of 0.
				if(opn_i<3)
					opn_tresh=0.2f*opn_sm/(in_iDimension*in_iDimension);
					/* treshold value for "large rotations" first 3 steps*/
				else
					opn_tresh=0.0f;
				for(opn_ip=0;opn_ip<in_iDimension-1;opn_ip++)
				{
					for(opn_iq=opn_ip+1;opn_iq<in_iDimension;opn_iq++)
					{
						// From the fourth sweep on, an element is zeroed without rotation when
						// both diagonal entries exceed 1e12 times its magnitude.
						opn_g=1e12f*System.Math.Abs(io_ppfMatrix[opn_ip, opn_iq]);
						
						/* after few iteration steps - drop the elements that are negligible against the diagonal*/
						if(opn_i>=3 && System.Math.Abs(out_pfEigenvalues[opn_ip]) > opn_g
							&& System.Math.Abs(out_pfEigenvalues[opn_iq]) > opn_g)
							io_ppfMatrix[opn_ip, opn_iq]=0;
						else if(System.Math.Abs(io_ppfMatrix[opn_ip, opn_iq])>opn_tresh)
						{
							opn_h=out_pfEigenvalues[opn_iq] - out_pfEigenvalues[opn_ip];

							opn_t=0.0;
							// An element within the default epsilon of zero is not rotated, only
							// zeroed.
							if(!IsEqualDouble(io_ppfMatrix[opn_ip, opn_iq], 0.0))
							{
								/* find the sin and cos values*/
								opn_theta=0.5*opn_h/io_ppfMatrix[opn_ip, opn_iq];
								// With theta=h/(2*a_pq), t is the smaller-magnitude root of
								// t²+2*theta*t-1=0. This keeps the rotation angle within 45
								// degrees.
								opn_t=1.0/(System.Math.Abs(opn_theta)+System.Math.Sqrt(1.0+opn_theta*opn_theta));
								if(opn_theta<0.0f)
									opn_t=-opn_t;
							}
							// With t=0 (an element within 1e-10 of zero), c=1 and s=tau=0. The
							// rotations below then change nothing, and the element is only zeroed.
							opn_c=1.0/System.Math.Sqrt(1+opn_t*opn_t);
							opn_s=opn_t*opn_c;
							opn_tau=opn_s/(1.0+opn_c);
							/* the result of the rotation*/
							opn_h=opn_t*io_ppfMatrix[opn_ip, opn_iq];
							// h is computed from a_pq before a_pq is cleared. The diagonal update
							// d_p-=t*a_pq, d_q+=t*a_pq is mirrored in BJacobi.
							BJacobi[opn_ip] -= opn_h;
							BJacobi[opn_iq] += opn_h;
							// For [[2,1],[1,2]]: h=0, theta=0 and t=1, so one rotation makes the
							// diagonal 1 and 3. The eigenvector columns become (0.707,-0.707) and
							// (0.707,0.707). The next sweep finds a zero off-diagonal sum and
							// stops, returning 1.
							out_pfEigenvalues[opn_ip] -= opn_h;
							out_pfEigenvalues[opn_iq] += opn_h;
							io_ppfMatrix[opn_ip, opn_iq]=0.0f;
							
							
							/* rotation alters all elements between... - see Comp. Physics Num. Recipes - for details */
							/* 1.part ip and iq are rotated */
							double opn_g1;
							double opn_h1;
							// These three loops split the affected rows and columns by where j
							// falls relative to ip and iq. As a result, only upper-triangle
							// entries (row < column) are read and written.
							for(opn_j=0;opn_j<opn_ip;opn_j++)
							{
								opn_g1=io_ppfMatrix[opn_j, opn_ip];
								opn_h1=io_ppfMatrix[opn_j, opn_iq];
								io_ppfMatrix[opn_j, opn_ip]=opn_g1-opn_s*(opn_h1+opn_g1*opn_tau);
								io_ppfMatrix[opn_j, opn_iq]=opn_h1+opn_s*(opn_g1-opn_h1*opn_tau);
							}

							/* 2. part ip and iq */
							double opn_g2;
							double opn_h2;
							for(opn_j=opn_ip+1;opn_j<opn_iq;opn_j++)
							{
								opn_g2=io_ppfMatrix[opn_ip, opn_j];
								opn_h2=io_ppfMatrix[opn_j, opn_iq];
								io_ppfMatrix[opn_ip, opn_j]=opn_g2-opn_s*(opn_h2+opn_g2*opn_tau);
								io_ppfMatrix[opn_j, opn_iq]=opn_h2+opn_s*(opn_g2-opn_h2*opn_tau);
							}

							/* 3. part ip and iq */
							double opn_g3;
							double opn_h3;
							for(opn_j=opn_iq+1;opn_j<in_iDimension;opn_j++)
							{
								opn_g3=io_ppfMatrix[opn_ip, opn_j];
								opn_h3=io_ppfMatrix[opn_iq, opn_j];
								io_ppfMatrix[opn_ip, opn_j]=opn_g3-opn_s*(opn_h3+opn_g3*opn_tau);
								io_ppfMatrix[opn_iq, opn_j]=opn_h3+opn_s*(opn_g3-opn_h3*opn_tau);
							}

							/* 4. the last part - rotate the eigenvectors |x>*/
							double opn_g4;
							double opn_h4;
							// Accumulates the rotation into eigenvector columns ip and iq,
							// starting from the identity set at the top.
							for(opn_j=in_iDimension-1;opn_j>=0;opn_j--)
							{
								opn_g4=out_ppfEigenvectors[opn_j, opn_ip];
								opn_h4=out_ppfEigenvectors[opn_j, opn_iq];
								out_ppfEigenvectors[opn_j, opn_ip]=opn_g4-opn_s*(opn_h4+opn_g4*opn_tau);
								out_ppfEigenvectors[opn_j, opn_iq]=opn_h4+opn_s*(opn_g4-opn_h4*opn_tau);
							}
							++opn_nrot;
						}
					}
				}
				for(opn_ip=in_iDimension-1;opn_ip>=0;opn_ip--)
				{
					// Folds this sweep's accumulated changes into the diagonal with one addition
					// per entry. The accumulator is then cleared for the next sweep.
					out_pfEigenvalues[opn_ip] = AJacobi[opn_ip] += BJacobi[opn_ip];
					BJacobi[opn_ip] = 0.0;
				}
			}

            return opn_nrot;
        }

        /// <summary>
        /// Computes eigen line polipoint ~least squares estimate.
        /// </summary>
        public static bool GetLine2DApproximation(IEnumerator<Vector2Ddbl> in_Points, out Vector2Ddbl out_vDirection, out Vector2Ddbl out_vCenterPoint)
        {
            // Fits the line that minimises the summed squared perpendicular distances. The
            // centroid comes from GetCenterOfPoints, then the 2x2 scatter matrix of offsets from
            // it is built; its eigenvector with the larger eigenvalue is the direction. The
            // enumerator is walked twice and must support Reset.
            out_vCenterPoint = GetCenterOfPoints(in_Points);

            if (out_vCenterPoint==null)
            {
                out_vDirection = null;
                return false;
            }

            double tXX = 0.0, tYY = 0.0, tXY = 0.0;
            double[,] tempMatr = new double[2, 2];
            double[] eigenValues = new double[2];

            in_Points.Reset();

            while (in_Points.MoveNext())
            {
                Vector2Ddbl temp;
                temp = in_Points.Current - out_vCenterPoint; //temp - points coordinates from mass centrum

                tXX = tXX + temp.x * temp.x;
                tXY = tXY + temp.x * temp.y;
                tYY = tYY + temp.y * temp.y;
            }

            // The matrix is symmetric. Jacobi reads and overwrites only its upper triangle, so
            // tempMatr is not reused afterward.
            tempMatr[0, 0] = tXX;
            tempMatr[0, 1] = tXY;
            tempMatr[1, 0] = tXY;
            tempMatr[1, 1] = tYY;

            
            double[,] eigenVectors = new double[2, 2];

            //Find eigenvalues, eigenvectors - Jacobi find the eigens

            Jacobi(2, tempMatr, eigenValues, eigenVectors);

            // The eigenvectors are the matrix columns; a tie picks the second column.
            if (eigenValues[0] > eigenValues[1])
            {
                //vector with max. eigenvalue
                out_vDirection = new Vector2Ddbl(eigenVectors[0, 0], eigenVectors[1, 0]);
            }
            else
            {
                // Jacobi's rotations keep the columns orthonormal, so the direction has unit
                // length; its sign is arbitrary. Points (0,0),(1,1),(2,2) give offsets
                // (-1,-1),(0,0),(1,1) and matrix [[2,2],[2,2]]. The eigenvalues are 0 and 4, so
                // the direction is (0.707,0.707).
                out_vDirection = new Vector2Ddbl(eigenVectors[0, 1], eigenVectors[1, 1]);
            }

            return true;
        }
	}
}
