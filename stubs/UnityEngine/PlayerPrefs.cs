// Stand-in for the Unity 4.x engine: PlayerPrefs, kept as JSON in <persistentDataPath>/PlayerPrefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Values are stored with a type prefix ("i:", "s:"); a key read as another type gives the default.
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				string file = FilePath;
				if (values == null || loadedFrom != file)
				{
					loadedFrom = file;
					values = File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		static string Get(string key, string prefix)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith(prefix) ? v.Substring(prefix.Length) : null;
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key)
		{
			string v = Get(key, "i:");
			return v == null ? 0 : int.Parse(v);
		}
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }

		public static string GetString(string key) { return Get(key, "s:") ?? ""; }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
	}
}
