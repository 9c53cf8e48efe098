// Stand-in for the Unity 4.x engine: mouse position, set by EngineHost's mouse calls (screen pixels, origin bottom-left).
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
	}
}
