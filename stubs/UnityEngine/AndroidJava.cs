// Stand-in for the Unity 4.x engine: AndroidJavaClass/AndroidJavaObject; calls are logged, nothing answers by itself.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		// Logs "android: <method> <args...>"; the device's answers come from the host (its `send`), not from here.
		public void Call(string methodName, params object[] args)
		{
			EngineHost.Log("android: " + methodName + " " + string.Join(" ", args));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		// "currentActivity" gives the activity object; other fields have no value.
		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className + ".currentActivity");
			return default(T);
		}
	}
}
