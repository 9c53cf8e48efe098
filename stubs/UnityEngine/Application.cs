// Stand-in for the Unity 4.x engine: Application (platform, data folders, OpenURL) and RuntimePlatform.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, WindowsEditor = 7, Android = 11
	}

	public static class Application
	{
		// A device build (the game's Android target): cached files go under persistentDataPath, as on the phone.
		public static RuntimePlatform platform { get; } = RuntimePlatform.Android;

		// The folder holding Resources/ (the game's build output copies src/Resources next to the assembly).
		public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");

		public static void OpenURL(string url) { EngineHost.Log("url: " + url); }
	}
}
