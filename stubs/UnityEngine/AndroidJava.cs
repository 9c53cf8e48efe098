// Stand-in for the Unity 4.x engine: AndroidJavaClass/AndroidJavaObject; calls are logged, nothing answers by itself.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal AndroidJavaObject() { }

		// Logs "android: <method> <args...>"; the device's answers come from the host (its `send`), not from here.
		public void Call(string methodName, params object[] args)
		{
			EngineHost.Log("android: " + methodName + " " + string.Join(" ", args));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		// "currentActivity" gives the activity object; other fields have no value.
		public T GetStatic<T>(string fieldName)
		{
			return fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject() : default(T);
		}
	}
}
