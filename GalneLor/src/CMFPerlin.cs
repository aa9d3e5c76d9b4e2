using System;

namespace GalneLor
{
	/// <summary>
	/// 2D Perlin (gradient) noise summed over octaves. The gradients come from a hash of the
	/// lattice point, so the same parameters give the same values in every run.
	/// </summary>
	public class CMFPerlin
	{
		/// <summary>
		/// The settings an IHeightmapOwner supplies.
		/// </summary>
		public struct SParams
		{
			public int m_OctavesCount;
			/// <summary>
			/// Amplitude factor from one octave to the next.
			/// </summary>
			public float m_Persistence;
			/// <summary>
			/// Lattice cells per unit in the first octave; each further octave doubles it.
			/// </summary>
			public float m_Frequency;
			public float m_Amplitude;
			/// <summary>
			/// Offsets added to the sample position before scaling.
			/// </summary>
			public float m_ShiftX;
			public float m_ShiftY;
		}

		public SParams m_Params;

		static readonly float[] s_GradX = { 1, -1, 0, 0, 0.70710678f, -0.70710678f, 0.70710678f, -0.70710678f };
		static readonly float[] s_GradY = { 0, 0, 1, -1, 0.70710678f, 0.70710678f, -0.70710678f, -0.70710678f };

		/// <summary>
		/// Sum of m_OctavesCount octaves. With m_Amplitude 1 and m_Persistence below 1 the result
		/// stays roughly within [-1, 1].
		/// </summary>
		public float PerlinNoise_2D(float in_X, float in_Y)
		{
			float fTotal = 0;
			float fFrequency = m_Params.m_Frequency;
			float fAmplitude = m_Params.m_Amplitude;
			for (int i = 0; i < m_Params.m_OctavesCount; ++i)
			{
				fTotal += fAmplitude * Noise((in_X + m_Params.m_ShiftX) * fFrequency, (in_Y + m_Params.m_ShiftY) * fFrequency);
				fFrequency *= 2;
				fAmplitude *= m_Params.m_Persistence;
			}
			return fTotal;
		}

		/// <summary>
		/// One octave: the four corner gradients of the lattice cell, dotted with the offsets to
		/// the point and blended with the quintic fade. It is 0 on every lattice point.
		/// </summary>
		static float Noise(float in_X, float in_Y)
		{
			int x0 = (int)Math.Floor(in_X);
			int y0 = (int)Math.Floor(in_Y);
			float fx = in_X - x0;
			float fy = in_Y - y0;

			float n00 = Gradient(x0, y0, fx, fy);
			float n10 = Gradient(x0 + 1, y0, fx - 1, fy);
			float n01 = Gradient(x0, y0 + 1, fx, fy - 1);
			float n11 = Gradient(x0 + 1, y0 + 1, fx - 1, fy - 1);

			float u = Fade(fx);
			float v = Fade(fy);
			float nx0 = n00 + u * (n10 - n00);
			float nx1 = n01 + u * (n11 - n01);
			return nx0 + v * (nx1 - nx0);
		}

		static float Gradient(int in_X, int in_Y, float in_dX, float in_dY)
		{
			uint h = unchecked((uint)in_X * 0x9E3779B1u ^ (uint)in_Y * 0x85EBCA77u);
			h ^= h >> 15;
			h = unchecked(h * 0x2C1B3C6Du);
			h ^= h >> 12;
			uint i = h & 7;
			return s_GradX[i] * in_dX + s_GradY[i] * in_dY;
		}

		static float Fade(float t)
		{
			return t * t * t * (t * (t * 6 - 15) + 10);
		}
	}
}
