// Stand-in for the Unity 4.x engine: frame time, advanced only by EngineHost.Step.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
}
