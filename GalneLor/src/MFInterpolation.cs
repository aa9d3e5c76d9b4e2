/*
 * Builds piecewise-cubic interpolants from (x, y) tables and evaluates them. Each builder fills an
 * MFInterpolant with one SData per node, holding the cubic coefficients for the interval that
 * starts at that node. GetInterpolation finds the interval by binary search and evaluates that
 * cubic. Hermite, cubic spline and Akima builders differ only in how they compute a slope per
 * node. They then share the Hermite coefficient step. Tables with two or fewer points fall back to
 * straight lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor
{
	/// <summary>
	/// Class that contains approximation in table of hermite cubic polynomial and method 
	/// for getting approximation value in requary argument.
	/// </summary>
	public class MFInterpolant
	{
		/// <summary>
		/// Structure of data of table of hermite cubic polynomial.
		/// </summary>
		public struct SData
		{
			/// <summary>
			/// y is the value at x, and d, d2 and d3 are the linear, quadratic and cubic
			/// coefficients in h = X − x for the interval up to the next node; the last node's
			/// coefficients are only reached when the table has a single row.
			/// </summary>
			public double x;
			public double y;
			public double d;
			public double d2;
			public double d3;
		}

		/// <summary>
		/// List of data of hermite cubic polynomial.
		/// </summary>
		public List<SData> m_Table;

		/// <summary>
		/// Initializes a new instance of the <see cref="MFInterpolant"/> class.
		/// </summary>
		/// <param name="in_Count">Number of table points.</param>
		public MFInterpolant(int in_Count)
		{
			m_Table = new List<SData>(in_Count);
		}

		/// <summary>
		/// Find position in table by argument using binary search.
		/// </summary>
		private int BinarySearchPosition(double in_X)
		{
			int left = 0;
			int right = m_Table.Count - 1;

			// Keeps table[right].x >= in_X and narrows until the two indices are adjacent. With x
			// = 0,1,2,3 and in_X = 1.5: m=1 gives left=1, then m=2 gives right=2, returning 1. An
			// argument below or above the table ends in the first or last interval, so the cubic
			// is extrapolated; the x values must ascend.
			while (left != right - 1)
			{
				int m = (left + right) / 2;
				if (m_Table[m].x >= in_X)
				{
					right = m;
				}
				else
				{
					left = m;
				}
			}

			return left;
		}

		/// <summary>
		/// Get interpolation value by argument.
		/// </summary>
		public double GetInterpolation(double in_X)
		{
			int position = BinarySearchPosition(in_X);

			SData sData = m_Table[position];
			double h = in_X - sData.x;
			// Horner form of y + d·h + d2·h² + d3·h³.
			return sData.y + h * (sData.d + h * (sData.d2 + h * sData.d3));
		}
	}

	/// <summary>
	/// Methods for approximation data.
	/// </summary>
	public static class MFInterpolation
	{
		/// <summary>
		/// Creates Hermite interpolant by table <paramref name="in_Table"/> and derivatives <paramref name="in_Derivatives"/>.
		/// </summary>
		public static MFInterpolant CreateHermiteInterpolant(List<Vector2Ddbl> in_Table, List<double> in_Derivatives)
		{
			// Slopes are matched to nodes by index, so a size mismatch yields null instead of an
			// interpolant.
			if (in_Table.Count != in_Derivatives.Count)
			{
				return null;
			}

			MFInterpolant interpolant = new MFInterpolant(in_Table.Count);
			for (int i = 0; i < in_Table.Count; ++i)
			{
				MFInterpolant.SData sData = new MFInterpolant.SData();
				sData.x = in_Table[i].x;
				sData.y = in_Table[i].y;
				sData.d = in_Derivatives[i];
				if (i < in_Table.Count - 1)
				{
					double x1 = in_Table[i + 1].x - in_Table[i].x;
					double x12 = x1 * x1;
					double x13 = x1 * x12;
					double y1 = in_Table[i + 1].y - in_Table[i].y;
					// Cubic Hermite coefficients for an interval of width x1 that meets y and
					// slope at both ends. With (0,0), (1,1) and both slopes 1, d2 and d3 are 0,
					// giving y = x.
					sData.d2 = (3 * y1 - 2 * in_Derivatives[i] * x1 - in_Derivatives[i + 1] * x1) / x12;
					sData.d3 = (-2 * y1 + in_Derivatives[i] * x1 + in_Derivatives[i + 1] * x1) / x13;
				}
				interpolant.m_Table.Add(sData);
			}

			return interpolant;
		}

		private static List<double> CreateHermiteDerivatives(List<Vector2Ddbl> in_Table, double in_Tension)
		{
			List<double> derivatives = new List<double>(in_Table.Count);
			// Placeholder that keeps interior slopes at their node index; it is overwritten below,
			// and a table of at least three points is required.
			derivatives.Add(0.0);
			for (int i = 1; i < in_Table.Count - 1; ++i)
			{
				double dy = in_Table[i + 1].y - in_Table[i - 1].y;
				double dx = in_Table[i + 1].x - in_Table[i - 1].x;
				// Central difference scaled by (1 − tension): tension 0 gives Catmull-Rom slopes
				// and tension 1 gives flat ones.
				double d = (1.0 - in_Tension) * dy / dx;
				derivatives.Add(d);
			}
			double dyt = in_Table[1].y - in_Table[0].y;
			double dxt = in_Table[1].x - in_Table[0].x;
			// Choosing d0 + d1 = 2·slope makes d3 zero on the end interval, so that piece is a
			// parabola. For (0,0), (1,1), (2,4) the slopes come out 0, 2 and 4, matching y = x².
			derivatives[0] = 2 * dyt / dxt - derivatives[1];

			double dyi = in_Table[in_Table.Count - 1].y - in_Table[in_Table.Count - 2].y;
			double dxi = in_Table[in_Table.Count - 1].x - in_Table[in_Table.Count - 2].x;
			var s = 2 * dyi / dxi - derivatives[in_Table.Count - 2];
			derivatives.Add(s);

			return derivatives;
		}

		/// <summary>
		/// Create Hermite interpolant by table <paramref name="in_Table"/> and tension <paramref name="in_Tension"/>.
		/// </summary>
		public static MFInterpolant CreateHermiteInterpolant(List<Vector2Ddbl> in_Table, double in_Tension)
		{
			if (in_Table.Count <= 2)
			{
				return CreateLinearInterpolant(in_Table);
			}

			List<double> derivatives = CreateHermiteDerivatives(in_Table, in_Tension);

			return CreateHermiteInterpolant(in_Table, derivatives);
		}

		/// <summary>
		/// Create linear interpolant by table <paramref name="in_Table"/>.
		/// </summary>
		public static MFInterpolant CreateLinearInterpolant(List<Vector2Ddbl> in_Table)
		{
			MFInterpolant interpolant = new MFInterpolant(in_Table.Count);
			for (int i = 0; i < in_Table.Count; ++i)
			{
				MFInterpolant.SData sData = new MFInterpolant.SData();
				sData.x = in_Table[i].x;
				sData.y = in_Table[i].y;
				if (i < in_Table.Count - 1)
				{
					double dy = in_Table[i + 1].y - in_Table[i].y;
					double dx = in_Table[i + 1].x - in_Table[i].x;
					// Slope of the chord; the zero d2 and d3 make each interval a straight line.
					sData.d = dy / dx;
					sData.d2 = 0;
					sData.d3 = 0;
				}
				interpolant.m_Table.Add(sData);
			}
			return interpolant;
		}

		/// <summary>
		/// One row of a tridiagonal system: a below the diagonal, b on it, c above it, d the
		/// right-hand side.
		/// </summary>
		struct SKoef
		{
			public double a;
			public double b;
			public double c;
			public double d;
		}

		private static List<double> TridiagonalSolver(SKoef[] io_Matrix)
		{
			// Forward elimination rewrites b and d of the caller's array in place. Each pivot b
			// must stay nonzero; the first row's a and the last row's c are never read.
			for (int i = 1; i < io_Matrix.Length; ++i)
			{
				double w = io_Matrix[i].a / io_Matrix[i - 1].b;
				io_Matrix[i].b = io_Matrix[i].b - w * io_Matrix[i - 1].c;
				io_Matrix[i].d = io_Matrix[i].d - w * io_Matrix[i - 1].d;
			}

			List<double> x = new List<double>(io_Matrix.Length);

			double d = io_Matrix.Last().d / io_Matrix.Last().b;
			x.Add(d);

			// Back substitution inserts at the front so the result is in node order.
			for (int i = io_Matrix.Length - 2; i >= 0; --i)
			{
				d = (io_Matrix[i].d - io_Matrix[i].c * d) / io_Matrix[i].b;
				x.Insert(0, d);
			}
			return x;
		}

		/// <summary>
		/// Create derivatives of cubic spline by table <paramref name="in_Table"/>.
		/// </summary>
		private static List<double> CreateCubicDerivatives(List<Vector2Ddbl> in_Table)
		{
			SKoef[] koefs = new SKoef[in_Table.Count];

			// First row: d0 + d1 = 2·slope, the same parabolic end condition as the Hermite
			// builder. The last row mirrors it.
			koefs[0].a = 0;
			koefs[0].b = 1;
			koefs[0].c = 1;
			double dy = in_Table[1].y - in_Table[0].y;
			double dx = in_Table[1].x - in_Table[0].x;
			koefs[0].d = 2 * dy / dx;

			for (int i = 1; i < koefs.Length - 1; ++i)
			{
				koefs[i].a = in_Table[i + 1].x - in_Table[i].x;
				koefs[i].b = 2 * (in_Table[i + 1].x - in_Table[i - 1].x);
				koefs[i].c = in_Table[i].x - in_Table[i - 1].x;
				// With h_i = x[i+1] − x[i], this row reads h_i·d[i−1] + 2(h[i−1] + h_i)·d[i] +
				// h[i−1]·d[i+1] = 3(h_i·s[i−1] + h[i−1]·s_i), where s are chord slopes. For (0,0),
				// (1,1), (2,4) it solves to slopes 0, 2 and 4.
				koefs[i].d = 3 * ((in_Table[i].y - in_Table[i - 1].y) * koefs[i].a / koefs[i].c + (in_Table[i + 1].y - in_Table[i].y) * koefs[i].c / koefs[i].a);
			}

			koefs[koefs.Length - 1].a = 1;
			koefs[koefs.Length - 1].b = 1;
			koefs[koefs.Length - 1].c = 0;
			double dyi = in_Table[in_Table.Count - 1].y - in_Table[in_Table.Count - 2].y;
			double dxi = in_Table[in_Table.Count - 1].x - in_Table[in_Table.Count - 2].x;
			koefs[koefs.Length - 1].d = 2 * dyi / dxi;

			return TridiagonalSolver(koefs);
		}

		/// <summary>
		/// Create cubic spline interpolant by table <paramref name="in_Table"/>.
		/// </summary>
		public static MFInterpolant CreateCubicSplineInterpolant(List<Vector2Ddbl> in_Table)
		{
			if (in_Table.Count <= 2)
			{
				return CreateLinearInterpolant(in_Table);
			}

			List<double> derivatives = CreateCubicDerivatives(in_Table);
			return CreateHermiteInterpolant(in_Table, derivatives);
		}

		/// <summary>
		/// Fits f0 + c·t + b·t² through the three points, with x shifted so that x0 = 0, and
		/// returns the parabola's derivative at t.
		/// </summary>
		private static double diffthreepoint(double t, double x0, double f0, double x1, double f1, double x2, double f2)
		{
			t -= x0;
			x1 -= x0;
			x2 -= x0;
			double b = (f2 - f0 - (x2 / x1) * (f1 - f0)) / (x2 * x2 - x1 * x2);
			double c = (f1 - f0 -  b * x1 * x1) / x1;
			return 2 * b * t + c;
		}

		private static List<double> CreateAkimaDerivatives(List<Vector2Ddbl> in_Table)
		{
			double[] aTau = new double[in_Table.Count - 1];
			double[] aDerivTable = new double[in_Table.Count - 1];
			for (int i = 0; i < in_Table.Count - 1; ++i)
			{
				double dy = in_Table[i + 1].y - in_Table[i].y;
				double dx = in_Table[i + 1].x - in_Table[i].x;
				aDerivTable[i] = dy / dx;
			}
			for (int i = 1; i < in_Table.Count - 1; ++i)
			{
				// aTau[0] stays 0; each entry is the jump between neighbouring chord slopes.
				aTau[i] = Math.Abs(aDerivTable[i] - aDerivTable[i - 1]);
			}
			List<double> derivatives = new List<double>(in_Table.Count);
			// The first two and last two nodes take slopes from the parabola through the three end
			// points. With at least four points that gives exactly Count slopes.
			double s = diffthreepoint(in_Table[0].x, in_Table[0].x, in_Table[0].y, in_Table[1].x,
								in_Table[1].y, in_Table[2].x, in_Table[2].y);
			derivatives.Add(s);
			s = diffthreepoint(in_Table[1].x, in_Table[0].x, in_Table[0].y, in_Table[1].x,
								in_Table[1].y, in_Table[2].x, in_Table[2].y);
			derivatives.Add(s);
			for (int i = 2; i < in_Table.Count - 2; ++i)
			{
				double t = Math.Abs(aTau[i - 1]) + Math.Abs(aTau[i + 1]);
				if (t != 0.0)
				{
					// Each chord slope is weighted by the jump on the far side. For y = 0,0,0,1,4
					// at x = 0..4, node 2 weighs slope 0 by 2 and slope 1 by 0, so it gets slope 0
					// and the flat part stays flat.
					s = (aTau[i + 1] * aDerivTable[i - 1] + aTau[i - 1] * aDerivTable[i]) / (aTau[i + 1] + aTau[i - 1]);
				}
				else
				{
					// When both jumps are zero, this falls back to the middle-node slope of the
					// parabola through three neighbours.
					double x1 = in_Table[i + 1].x - in_Table[i].x;
					double x0 = in_Table[i].x - in_Table[i - 1].x;
					double x01 = in_Table[i + 1].x - in_Table[i - 1].x;
					s = (x1 * aDerivTable[i - 1] + x0 * aDerivTable[i]) / x01;
				}
				derivatives.Add(s);
			}
			s = diffthreepoint(in_Table[in_Table.Count - 2].x, in_Table[in_Table.Count - 3].x, in_Table[in_Table.Count - 3].y,
								in_Table[in_Table.Count - 2].x, in_Table[in_Table.Count - 2].y, in_Table[in_Table.Count - 1].x,
								in_Table[in_Table.Count - 1].y);
			derivatives.Add(s);
			s = diffthreepoint(in_Table[in_Table.Count - 1].x, in_Table[in_Table.Count - 3].x, in_Table[in_Table.Count - 3].y,
								in_Table[in_Table.Count - 2].x, in_Table[in_Table.Count - 2].y, in_Table[in_Table.Count - 1].x,
								in_Table[in_Table.Count - 1].y);
			derivatives.Add(s);
			return derivatives;
		}

		public static MFInterpolant CreateAkimaInterpolant(List<Vector2Ddbl> in_Table)
		{
			if (in_Table.Count <= 2)
			{
				return CreateLinearInterpolant(in_Table);
			}
			else if (in_Table.Count < 5)
			{
				return CreateHermiteInterpolant(in_Table, 0.0);
			}
			else
			{
				List<double> derivatives = CreateAkimaDerivatives(in_Table);
				return CreateHermiteInterpolant(in_Table, derivatives);
			}
		}
	}
}
