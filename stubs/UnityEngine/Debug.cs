// Stand-in for the Unity 4.x engine: Debug logging into EngineHost.Log.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }
	}
}
