// Stand-in for UnityEngine's Time: simulated time, advanced only by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_RealTime;
		private static float s_DeltaTime;
		private static float s_UnscaledDeltaTime;
		private static float s_TimeScale = 1f;
		private static int s_FrameCount;

		/// <summary>Scaled seconds of the current frame.</summary>
		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		/// <summary>Real seconds of the current frame, whatever timeScale is.</summary>
		public static float unscaledDeltaTime
		{
			get { return s_UnscaledDeltaTime; }
		}

		/// <summary>Scaled seconds since the start.</summary>
		public static float time
		{
			get { return (float)s_Time; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0 ? 0 : value; }
		}

		/// <summary>Unscaled seconds since the start: the sum of the frames' deltas, not the wall clock.</summary>
		public static float realtimeSinceStartup
		{
			get { return (float)s_RealTime; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		internal static void Advance(float dt)
		{
			s_UnscaledDeltaTime = dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
			s_RealTime += dt;
			s_FrameCount++;
		}

		internal static void ResetState()
		{
			s_Time = 0;
			s_RealTime = 0;
			s_DeltaTime = 0;
			s_UnscaledDeltaTime = 0;
			s_TimeScale = 1f;
			s_FrameCount = 0;
		}
	}
}
