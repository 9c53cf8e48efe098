// Stand-in for the Unity 4.x engine: screen size in pixels, set by the host.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}
}
