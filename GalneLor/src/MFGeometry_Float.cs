namespace GalneLor
{
	using System.Collections.Generic;
	using System.Linq;
	using System;

	/// <summary>
	/// Class with single floating-point (float) math functions.
	/// </summary>
	/// 
	public static class MFGeometry_Float
	{
		/// <summary>
		/// Determines whether the specified <paramref name="in_Float1"/> is equal <paramref name="in_Float2"/> with precision <paramref name="in_fEpsilon"/>.
		/// </summary>
		public static bool IsEqualFloat(float in_Float1, float in_Float2, float in_fEpsilon = 0.0001f)
		{
			return Math.Abs(in_Float1 - in_Float2) < in_fEpsilon;
		}

		/// <summary>
		/// Determines whether the specified <paramref name="Box"/> intersects the specified <paramref name="Circle" />.
		/// </summary>
		public static bool TestIntersectionBoxSphere(OBB2D Box, Circle2Df Circle)
		{
			// Works in the box's local frame: the centre offset is projected onto the box axes,
			// and the absolute values fold all four quadrants into one, so only the positive
			// corner region has to be tested.
			Vector2Df relCenter = Circle.center - Box.GetOrigin();
			// операции выполняются в системе координат коробки
			// нахождение центра сферы относительно центра bounding box
			float x = Math.Abs(Vector2Df.Dot(relCenter, Box.GetOrientation().forward));
				// тоже самое, что выполнение проекции на оси коробки (абстрактной определенным векторам)
			float y = Math.Abs(Vector2Df.Dot(relCenter, Box.GetOrientation().up));
			// часть операций проверки, касается сфер и осей коробок.
			float ux = x - Box.GetHalfSizes().x;
			float uy = y - Box.GetHalfSizes().y;

			// Three cases: inside a slab on both axes means the centre is in the box; inside one
			// slab means the nearest feature is a side, so the distance beyond that side is
			// compared with the radius; outside both means the nearest feature is the corner.
			if (x <= Box.GetHalfSizes().x)
			{
				if (y <= Box.GetHalfSizes().y)
				{
					return true;
				}
				else
				{
					return (uy <= Circle.radius);
				}
			}
			else
			{
				if (y <= Box.GetHalfSizes().y) 
				{
					return ux <= Circle.radius;
				}
				else
				{
					// Compares squared distances to avoid a square root; for example ux = 3, uy =
					// 4 and radius 5 gives 25 <= 25, which counts as touching and so intersecting.
					float rad = Circle.radius*Circle.radius;
					return (ux*ux+uy*uy) <= rad;
				}
			}
		}

		/// <summary>
		/// Determines whether the specified <paramref name="BoundBox"/> intersects the specified <paramref name="Circle" />.
		/// </summary>
		public static bool TestIntersectionBoxSphere(Rect2Df BoundBox, Circle2Df Circle)
		{
			// Same test as the oriented version, but the rectangle is axis aligned, so the raw
			// offset components are used instead of projections onto the box axes.
			Vector2Df relCenter = Circle.center - BoundBox.GetOrigin();

			float x = Math.Abs(relCenter.x);
			float y = Math.Abs(relCenter.y);

			float half_width = BoundBox.width / 2;
			float half_height = BoundBox.height / 2;
			// часть операций проверки, касается сфер и осей коробок.
			float ux = x - half_width;
			float uy = y - half_height;

			if (x <= half_width)
			{
				if (y <= half_height)
				{
					return true;
				}
				else
				{
					return (uy <= Circle.radius);
				}
			}
			else
			{
				if (y <= half_height) 
				{
					return ux <= Circle.radius;
				}
				else
				{
					float rad = Circle.radius*Circle.radius;
					return (ux*ux+uy*uy) <= rad;
				}
			}
		}

		/// <summary>
		/// Determines whether the specified <paramref name="Box0"/> intersects the specified <paramref name="Box1" />.
		/// </summary>
		public static bool TestIntersectionBoxBox(OBB2D Box0, OBB2D Box1)
		{
			// Separating axis test over the four face normals of the two boxes; any axis on which
			// the centre distance exceeds the sum of the projected half sizes proves the boxes are
			// apart.
			var B0 = Box0.m_Orientation;
			var B1 = Box1.m_Orientation;

			Vector2Df a = Box0.m_vHalfSize;
			Vector2Df b = Box1.m_vHalfSize;
			Vector2Df T = Box1.m_vOrigin - Box0.m_vOrigin;

			float[,] R = new float[2, 2];
			float[,] fAbsR = new float[2, 2];
			float[] t = new float[2];


			int i;
			for (i=0;i<2;i++)
			{
				// R[i,j] is the cosine between axis i of Box0 and axis j of Box1; its absolute
				// value scales Box1's half sizes onto Box0's axes.
				R[0,i] = Vector2Df.Dot(B0[0], B1[i]);
				fAbsR[0,i] = Math.Abs(R[0,i]);
			}
			t[0]=Vector2Df.Dot(B0[0], T);
			float rs = Math.Abs(t[0]);
			// Projected radius of Box1 on Box0's first axis; for example half sizes (2, 1) with
			// cosines 0.6 and 0.8 give 2*0.6 + 1*0.8 = 2.0.
			float rt = (b[0] * fAbsR[0,0] + b[1] * fAbsR[0,1]);
			float sr = a[0] + rt;
			if (rs>sr)
			{
				return false;
			}
			for (i=0;i<2;i++)
			{
				R[1,i] = Vector2Df.Dot(B0[1], B1[i]);
				fAbsR[1,i] = Math.Abs(R[1,i]);
			}
			t[1]=Vector2Df.Dot(B0[1], T);
			rs = Math.Abs(t[1]);
			rt = ( b[0] * fAbsR[1,0] + b[1] * fAbsR[1,1]);
			sr = a[1] + rt;
			if (rs > sr)
			{
				return false;
			}
			// Box1's own axes; these reuse the fAbsR columns instead of computing new dot
			// products.
			rs = Math.Abs(Vector2Df.Dot(B1[0], T));
			rt = a[0] *  fAbsR[0,0] + a[1] * fAbsR[1,0];
			sr = rt + b[0];
			if (rs > sr)
			{
				return false;
			}
			rs = Math.Abs(Vector2Df.Dot(B1[1], T));
			rt = a[0] * fAbsR[0,1] + a[1] * fAbsR[1,1];
			sr = rt + b[1];
			if (rs > sr)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the integer value that defines position of voyage of third point relatively 
		/// to the segment defined by points <paramref name="P0"/> , <paramref name="P1"/>.
		/// </summary>
		/// <param name="P0">The first point of segment.</param>
		/// <param name="P1">The second point of segment.</param>
		/// <param name="P2">The third point.</param>
		/// <param name="PlusOneOnZeroDegrees">If set to <c>true</c> [plus one on zero degrees]. 
		/// Determines the result if third point is collinear to segment points.</param>
		/// <returns></returns>
		public static int GetCCWSegments(Vector2Df P0, Vector2Df P1, Vector2Df P2, bool PlusOneOnZeroDegrees)
		{
			// The sign of the 2D cross product (P1-P0) x (P2-P0) gives the turn: positive is
			// counter-clockwise (+1), negative is clockwise (-1). Doubles cut the rounding error
			// of the products.
			double A = P1.x-P0.x;
			double B = P1.y-P0.y;
			double C = P2.x-P0.x;
			double D = P2.y-P0.y;
			
			if (A*D>B*C) 
			{
				return 1;
			}
			if (A*D<B*C) 
			{
				return -1;
			}
			// For collinear points, a component of opposite sign means P2 lies behind P0, and this
			// counts as -1.
			if (A*C<0 || B*D<0) 
			{
				return -1;
			}
			// P2 lies beyond P1 on the same ray; only then can the flag turn the result into +1.
			// Otherwise, when P2 is between P0 and P1 inclusive, the result is 0.
			if (A*A+B*B<C*C+D*D) 
			{
				if (PlusOneOnZeroDegrees)
				{
					return +1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Determines whether segments defined by points <param name="P11" />, <param name="P12"/> and  <param name="P21" />, <param name="P22"/> intersects.
		/// </summary>
		public static bool IsIntersectSegments(Vector2Df P11, Vector2Df P12, Vector2Df P21, Vector2Df P22)
		{
			// The segments cross when each one's end points lie on different sides of the other,
			// or touch it (a product <= 0).
			return (GetCCWSegments(P11, P12, P21, true) * GetCCWSegments(P11, P12, P22, true) <= 0) &&
				(GetCCWSegments(P21, P22, P11, true) * GetCCWSegments(P21, P22, P12, true) <= 0);
		}

		/// <summary>
		/// Determines if there is a point of segments defined by points <param name="P11" />, <param name="P12"/> and  <param name="P21" />, <param name="P22"/> intersection.
		/// </summary>
		/// <param name="out_CrossPoint">The point of intersect.</param>
		public static bool GetIntersectionPoint(Vector2Df P11, Vector2Df P12, Vector2Df P21, Vector2Df P22, out Vector2Df out_CrossPoint)
		{
			out_CrossPoint = Vector2Df.vUnkown;
			float f1x = P11.x;
			float f1y = P11.y;
			float f2x = P21.x;
			float f2y = P21.y;
			float f1xOff = (P12.x - P11.x);
			float f1yOff = (P12.y - P11.y);
			float f2xOff = (P22.x - P21.x);
			float f2yOff = (P22.y - P21.y);
			float param1 = float.NaN;
			float param2 = float.NaN;

			// The first branch that matches decides which segment the parameter is solved for, so
			// the order of these checks controls which formula runs when both segments are axis
			// aligned.
			if (f1xOff == 0)
			{
				if (f2xOff == 0)
				{
					return false;
				}

				param2 = (f1x - f2x) / (f2xOff);
			}
			else if (f1yOff == 0)
			{
				if (f2yOff == 0)
				{
					return false;
				}

				param2 = (f1y - f2y) / (f2yOff);
			}
			else if (f2xOff == 0)
			{
				if (f1xOff == 0)
				{
					return false;
				}

				param1 = (f2x - f1x) / (f1xOff);
			}
			else if (f2yOff == 0)
			{
				if (f1yOff == 0)
				{
					return false;
				}

				param1 = (f2y - f1y) / (f1yOff);
			}
			else
			{
				// General case: both segments are neither vertical nor horizontal. The formula
				// substitutes the first line's slope into the second line's parametric form.
				// Parallel lines make the denominator zero and do not cross.
				param2 = (f1y + f2x * f1yOff / f1xOff - f1x * f1yOff / f1xOff - f2y) / (f2yOff - f2xOff * f1yOff / f1xOff);
				if (float.IsInfinity(param2))
				{
					return false;
				}
			}

			// The parameter is not range checked, so the returned point lies on the infinite lines
			// and may fall outside both segments.
			if (!float.IsNaN(param1))
			{
				out_CrossPoint = new Vector2Df(f1x + param1 * (f1xOff), f1y + param1 * (f1yOff));
				return true;
			}
			if (!float.IsNaN(param2))
			{
				out_CrossPoint = new Vector2Df(f2x + param2 * (f2xOff), f2y + param2 * (f2yOff));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determines whether [exists intersect point of segment defined by points <paramref name="P11"/>, <paramref name="P12"/> and <paramref name="in_X"/>] 
		/// <paramref name="out_Y"/>.
		/// </summary>
		public static bool GetIntersectionPointVert(Vector2Df P11, Vector2Df P12, float in_X, out float out_Y)
		{
			out_Y = 0;
			float xOff = (P12.x - P11.x);
			float yOff = (P12.y - P11.y);

			// A vertical segment has no single y at in_X. A horizontal one returns its constant y
			// for any in_X, even outside the segment's span.
			if (xOff == 0)
			{
				return false;
			}
			
			if (yOff == 0)
			{
				out_Y = P11.y;
				return true;
			}

			float param = (in_X-P11.x)/xOff;
			out_Y = P11.y + param * yOff;
			return true;
		}

		/// <summary>
		/// Determines whether [exists intersect point of segment defined by points <paramref name="P11" />, <paramref name="P12" />] 
		/// and horizontal segment defined by points <paramref name="P21"/>, <paramref name="in_Y" />]]
		/// </summary>
		public static bool GetIntersectionPointHor(Vector2Df P11, Vector2Df P12, Vector2Df P21, float in_Y, out float out_X)
		{
			out_X = 0;
			float xOff = (P12.x - P11.x);
			float yOff = (P12.y - P11.y);

			if (yOff == 0)
			{
				return false;
			}

			if (xOff == 0)
			{
				out_X = P11.x;
				return true;
			}
			
			float param = (in_Y-P11.y)/yOff;
			out_X = P11.x + param * xOff;
			return true;
		}

		/// <summary>
		/// Gets the intersect ray rect points.
		/// </summary>
		public static void GetIntersectRayRect(Vector2Df in_vFrom, Vector2Df in_vDirection, Rect2Df in_Rect, float in_fMinT, float in_fMaxT, List<Pair<RectWall, Vector2Df>> out_IntersectPoints)
		{
			List<Pair<RectWall, double>> ts = new List<Pair<RectWall, double>>();
			// Parameters where the ray meets the four wall lines. A zero direction component
			// divides to Infinity or NaN in double, not an exception.
			double t = (double)(in_Rect.left - in_vFrom.x) / (double)in_vDirection.x;
			ts.Add(new Pair<RectWall, double>(RectWall.Left, t));
			t = (double)(in_Rect.right - in_vFrom.x) / (double)in_vDirection.x;
			ts.Add(new Pair<RectWall, double>(RectWall.Right, t));
			t = (double)(in_Rect.top - in_vFrom.y) / (double)in_vDirection.y;
			ts.Add(new Pair<RectWall, double>(RectWall.Top, t));
			t = (double)(in_Rect.bottom - in_vFrom.y) / (double)in_vDirection.y;
			ts.Add(new Pair<RectWall, double>(RectWall.Bottom, t));

			// Walls are ordered by |t|, not by signed t, so a hit behind the origin can come
			// before a nearer hit in front when in_fMinT is negative.
			ts.Sort(delegate(Pair<RectWall, double> x, Pair<RectWall, double> y)
			{
				double abs_x = x.Item2 < 0 ? -x.Item2 : x.Item2;
				double abs_y = y.Item2 < 0 ? -y.Item2 : y.Item2;
				return abs_x.CompareTo(abs_y);
			});

			ts.ForEach(delegate(Pair<RectWall, double> fT)
				{
					if (fT.Item2 >= in_fMinT && fT.Item2 <= in_fMaxT)
					{
						Vector2Df vPoint = Vector2Df.GetPointAlongRay(in_vFrom, in_vDirection, fT.Item2);
						// A wall-line hit only counts when the point lies within the rectangle;
						// the small tolerance keeps corner and edge hits that float error would
						// otherwise drop.
						if (in_Rect.Contains(vPoint, 0.000001f))
						{
							out_IntersectPoints.Add(new Pair<RectWall, Vector2Df>(fT.Item1, vPoint));
						}
					}
				});
		}

		/// <summary>
		/// Calculates circum-circle center of triangle points <paramref name="A"/>, <paramref name="B"/> and <paramref name="C"/>.
		/// </summary>
		public static Vector2Df CircumCircleCenter(Vector2Df A, Vector2Df B, Vector2Df C)
		{
			// Only equal points are rejected; three distinct collinear points make the denominator
			// below zero.
			if (A == B || B == C || A == C)
			{
				throw new Exception("Need three different points!");
			}
			// (a1,b1) and (a2,b2) are the midpoints of AC and BC. Each perpendicular bisector is
			// written as the midpoint plus a parameter times the direction (k,n), and the two
			// bisectors are intersected.
			float a1 = (A.x + C.x) / 2;
			float b1 = (A.y + C.y) / 2;
			float a2 = (B.x + C.x) / 2;
			float b2 = (B.y + C.y) / 2;

			float k1, n1;
			if (A.x == C.x)
			{
				k1 = 1.0f;
				n1 = 0.0f;
			}
			else
			{
				k1 = (C.y - A.y) / (A.x - C.x);
				n1 = 1.0f;
			}

			float k2, n2;
			if (B.x == C.x)
			{
				k2 = -1.0f;
				n2 = 0.0f;
			}
			else
			{
				k2 = (B.y - C.y) / (B.x - C.x);
				n2 = -1.0f;
			}

			float param = (n2 * (a2 - a1) - k2 * (b2 - b1)) / (k1 * n2 - k2 * n1);

			return new Vector2Df(a1 + param * k1, b1 + param * n1);
		}

		/// <summary>
		/// Determines whether the specified values have the same sign.
		/// </summary>
		public static bool IsEqualSign(float f1, float f2)
		{
			// Zero counts as non-negative, so 0 and +5 have the same sign while 0 and -5 do not.
			bool b1 = f1 < 0;
			bool b2 = f2 < 0;

			return b1 == b2;
		}

		/// <summary>
		/// Determines whether the specified <paramref name="in_Pnt"/> is inside of polygon defined by <paramref name="in_Poligon"/> vertexs.
		/// </summary>
		public static bool IsPntInPolygon(IEnumerator<Vector2Df> in_Poligon, Vector2Df in_Pnt)
		{
			uint uiCount = 0;

			// Reads the vertices only once, without Reset. After the enumerator runs out, the loop
			// closes the polygon with an edge back to the first vertex.
			in_Poligon.MoveNext();
			Vector2Df first = in_Poligon.Current;
			Vector2Df current = in_Poligon.Current;
			do
			{
				Vector2Df ptLast = current;
				if (in_Poligon.MoveNext())
				{
					current = in_Poligon.Current;
				}
				else
				{
					current = first;
				}

				float deltaBy = ptLast.y - in_Pnt.y;
				float deltaAy = current.y - in_Pnt.y;
				// Ray casting toward +x: only an edge whose end points lie on opposite sides of
				// the point's y line can cross the ray.
				if (!IsEqualSign(deltaBy, deltaAy))
				{
					if (in_Pnt.x < ptLast.x && in_Pnt.x < current.x)
					{
						uiCount++;
					}
					else if (in_Pnt.x > ptLast.x  && in_Pnt.x > current.x)
					{
						//none
					}
					else
					{
						float deltaAy2By = current.y - ptLast.y;
						float deltaAxBx = current.x - ptLast.x;
						// The edge spans the point's x, so the sign of this expression tells
						// whether the crossing lies to the right of the point.
						float mult = ptLast.x * deltaAy2By - deltaBy * deltaAxBx - deltaAy2By * in_Pnt.x;
						if (IsEqualSign(mult, deltaAy2By))
						{
							uiCount++;
						}
					}
				}

			}while(current!=first);

			// An odd number of crossings means inside.
			return (uiCount & 1) != 0;
		}

		/// <summary>
		/// Gets the polygon centroid defined by <paramref name="in_Poligon"/> vertexs.
		/// </summary>
		public static Vector2Df GetPolygonCentroid(IEnumerator<Vector2Df> in_Poligon)
		{
			in_Poligon.MoveNext();
			Vector2Df first = in_Poligon.Current;
			Vector2Df current = in_Poligon.Current;
			float cxSum = 0;
			float cySum = 0;
			float areaSum = 0;
			Vector2Df ptLast;
			do
			{
				ptLast = current;
				if (in_Poligon.MoveNext())
				{
					current = in_Poligon.Current;
				}
				else
				{
					current = first;
				}

				// Shoelace terms: multCurre is twice the signed area of the triangle (origin,
				// ptLast, current). The centroid is the sum weighted by these terms, divided by 6
				// times the area.
				float multCurre = ptLast.x * current.y - current.x * ptLast.y;
				cxSum += (ptLast.x + current.x) * multCurre;
				cySum += (ptLast.y + current.y) * multCurre;
				areaSum += multCurre;

			}while(current!=first);
			areaSum /= 2;

			// A zero-area (degenerate) polygon divides by zero and gives Infinity or NaN.
			return new Vector2Df(cxSum / (6 * areaSum), cySum / (6 * areaSum));
		}

		/// <summary>
		/// Gets the polygon area defined by <paramref name="in_Poligon"/> vertexs.
		/// </summary>
		public static float GetPolygonArea(IEnumerator<Vector2Df> in_Poligon)
		{
			in_Poligon.MoveNext();
			Vector2Df first = in_Poligon.Current;
			Vector2Df current = in_Poligon.Current;
			float result = 0;
			Vector2Df ptLast;
			do
			{
				ptLast = current;
				if (in_Poligon.MoveNext())
				{
					current = in_Poligon.Current;
				}
				else
				{
					current = first;
				}

				// Trapezoid form of the shoelace formula. The sign depends on the winding: for
				// example the counter-clockwise unit square (0,0),(1,0),(1,1),(0,1) gives -1.
				float multCurre = (current.x - ptLast.x) * (current.y + ptLast.y);
				result += multCurre;
			}while(current!=first);
			result /= 2;

			return result;
		}

		/// <summary>
		/// Gets the center of points contained by <paramref name="in_Points"/>.
		/// </summary>
		public static Vector2Df GetCenterOfPoints(IEnumerator<Vector2Df> in_Points)
		{
			float fX = 0;
			float fY = 0;
			int counter = 0;

			// Reset is called first, so the enumerator must support it. Many compiler-generated
			// iterators throw from Reset.
			in_Points.Reset();
			while(in_Points.MoveNext())
			{
				fX += in_Points.Current.x;
				fY += in_Points.Current.y;
				++counter;
			}

			// An empty sequence gives vUnkown instead of dividing by zero.
			if (counter < 1)
			{
				return Vector2Df.vUnkown;
			}

			return new Vector2Df(fX / counter, fY / counter);
		}

		/// <summary>
		/// Gets the linear interpolation of the point <paramref name="in_Pnt"/> inside of the triangle 
		/// defined by A, B, C with <paramref name="in_fA"/>, <paramref name="in_fB"/>, <paramref name="in_fC"/> values at this points.
		/// </summary>
		public static float GetLinearInterpolationInTriangle(Vector2Df in_A, float in_fA, Vector2Df in_B, float in_fB, Vector2Df in_C, float in_fC, Vector2Df in_Pnt)
		{
			// Calculation changeable base in 2D space.
			Vector2Df b_01 = in_B - in_A;
			Vector2Df b_02 = in_C - in_A;
			Vector2Df b_12 = in_C - in_B;

			// change of base from (X,Y) into (U,V)
			float detMatrx = b_01.x * b_02.y - b_01.y * b_02.x;
			float a11 = b_12.x / detMatrx;
			float a12 = - b_02.x / detMatrx;
			float a21 = - b_12.y / detMatrx;
			float a22 = b_02.y / detMatrx;

			// [X, Y] = [a11 a12][U V] + [b11] = [a11*U + a12*V + b11]
			//		    [a21 a22]        [b12]   [a21*U + a22*V + b12]
			float b11 = (in_B.x * in_C.y - in_B.y * in_C.x) / detMatrx;
			float b12 = (in_C.x * in_A.y - in_C.y * in_A.x) / detMatrx;

			// U = a11 * X + a12 * Y + b11
			// V = a21 * X + a22 * Y + b12
			float fU = a21 * in_Pnt.x + a11 * in_Pnt.y + b11;
			float fV = a22 * in_Pnt.x + a12 * in_Pnt.y + b12;
			float fW = 1.0f - fU - fV;
			float fH = fU * in_fA + fV * in_fB + fW * in_fC;

			return fH;
		}

		/// <summary>
		/// Determines whether the specified <paramref name="in_Pnt"/> is inside of the triangle defined by A, B, C.
		/// </summary>
		public static bool IsPointInTriangle(Vector2Df in_A, Vector2Df in_B, Vector2Df in_C, Vector2Df in_Pnt)
		{
			// Compute vectors        
			Vector2Df v0 = in_C - in_A;
			Vector2Df v1 = in_B - in_A;
			Vector2Df v2 = in_Pnt - in_A;

			// Compute dot products
			float dot00 = Vector2Df.Dot(v0, v0);
			float dot01 = Vector2Df.Dot(v0, v1);
			float dot02 = Vector2Df.Dot(v0, v2);
			float dot11 = Vector2Df.Dot(v1, v1);
			float dot12 = Vector2Df.Dot(v1, v2);

			// Compute barycentric coordinates
			float invDenom = 1 / (dot00 * dot11 - dot01 * dot01);
			float u = (dot11 * dot02 - dot01 * dot12) * invDenom;
			float v = (dot00 * dot12 - dot01 * dot02) * invDenom;

			// Check if point is in triangle
			return (u >= 0) && (v >= 0) && (u + v < 1);
		}

		/// <summary>
		/// Gets the Lagrange interpolation for the <paramref name="in_fX"/> argument from a table of points <paramref name="in_TablePoints"/>.
		/// </summary>
		public static float GetLagrangeInterpolation(List<Vector2Df> in_TablePoints, float in_fX)
		{
			//	x		(minInTable,...) (maxInTable, +∞)	-∞
			//	f(x)	value0   (table) maxInTable			maxInTable

			if (in_fX <= in_TablePoints.First().x)
			{
				// Values outside the table are clamped to the end y values. The first and last x
				// are taken as the minimum and maximum, so the table must be sorted by x.
				return in_TablePoints.First().y;
			}
			
			if (in_fX >= in_TablePoints.Last().x)
			{
				return in_TablePoints.Last().y;
			}

			float fResult = 0;

			// y=∑k (j!=k)((x-xj)/(xk-xj))*y
			for (int k = 0; k < in_TablePoints.Count(); ++k)
			{
				float currMult = 1;
				for (int j = 0; j < in_TablePoints.Count(); ++j)
				{
					if (k != j)
					{
						currMult *= (in_fX - in_TablePoints[j].x) / (in_TablePoints[k].x - in_TablePoints[j].x);
					}
				}

				fResult += currMult * in_TablePoints[k].y;
			}

			return fResult;
		}

		/// <summary>
		/// Gets the line defined by <paramref name="in_Points"/> in direct-center shape.
		/// </summary>
		/// <param name="in_Points">The points.</param>
		/// <param name="out_vDirection">The out_v direction.</param>
		/// <param name="out_vCenterPoint">The out_v center point.</param>
		public static void GetLine2DApproximation(IEnumerator<Vector2Df> in_Points, out Vector2Df out_vDirection, out Vector2Df out_vCenterPoint)
		{
			// GetCenterOfPoints resets the enumerator, and it is reset again here for the second
			// pass.
			out_vCenterPoint = GetCenterOfPoints(in_Points);
			double xx = 0, xy = 0, yy = 0;
			in_Points.Reset();
			while (in_Points.MoveNext())
			{
				// Builds the scatter matrix about the mean. Its principal eigenvector is the
				// best-fit direction, measured perpendicular to the line.
				Vector2Df tV = in_Points.Current - out_vCenterPoint;

				xx += tV.x * tV.x;
				xy += tV.x * tV.y;
				yy += tV.y * tV.y;
			}

			double[,] dblMatrx = new double[2, 2];
			dblMatrx[0, 0] = xx;
			dblMatrx[0, 1] = xy;
			dblMatrx[1, 0] = xy;
			dblMatrx[1, 1] = yy;

			// Calculate eigenvalues and eigenvectors by Jacobi algorithm
			double[] eigenValues = new double[2];
			double[,] eigenVectors = new double[2, 2];
			MFGeometry_Double.Jacobi(2, dblMatrx, eigenValues, eigenVectors);

			// Take eigenvector with max eigenvalue
			if (eigenValues[0] > eigenValues[1])
			{
				out_vDirection = new Vector2Df((float)eigenVectors[0, 0], (float)eigenVectors[1, 0]);
			}
			else
			{
				out_vDirection = new Vector2Df((float)eigenVectors[0, 1], (float)eigenVectors[1, 1]);
			}
		}

	}
}
