// Stand-in for UnityEngine's Screen: the window size and dpi, set by the host (default 1280x720, dpi 0 = unknown).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static float dpi { get; set; }

		static Screen()
		{
			ResetState();
		}

		internal static void ResetState()
		{
			width = 1280;
			height = 720;
			dpi = 0;
		}
	}
}
