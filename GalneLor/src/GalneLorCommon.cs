using System;

namespace GalneLor
{
	/// <summary>
	/// The generator shared by the library and the game, and small helpers.
	/// </summary>
	public static class GalneLorCommon
	{
		static Random m_Random = new Random(Environment.TickCount);

		public static Random GetRandom()
		{
			return m_Random;
		}

		/// <summary>
		/// Restarts the shared generator, so everything drawn after it repeats for the same seed.
		/// </summary>
		public static void SetRandomSeed(int in_Seed)
		{
			m_Random = new Random(in_Seed);
		}

		/// <summary>
		/// Clamps in_Value to [in_Min, in_Max].
		/// </summary>
		public static float CLIPPED_NUMBER(float in_Value, float in_Min, float in_Max)
		{
			return Math.Min(Math.Max(in_Value, in_Min), in_Max);
		}
	}
}
