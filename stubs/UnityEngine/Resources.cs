// Stand-in for the Unity 4.x engine: Resources.Load from <dataPath>/Resources, TextAsset, Texture, Texture2D.
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		// path without extension, '/'-separated, relative to the Resources folder; null when nothing is there.
		public static Object Load(string path)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path), name = Path.GetFileName(path);
			if (File.Exists(file + ".txt")) return new TextAsset(File.ReadAllBytes(file + ".txt")) { name = name };
			if (File.Exists(file + ".png")) return new Texture2D(File.ReadAllBytes(file + ".png")) { name = name };
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}

	public class Texture : Object
	{
	}

	// Keeps the encoded image bytes as they came (no decoding).
	public class Texture2D : Texture
	{
		readonly byte[] data;
		internal Texture2D(byte[] data) { this.data = data; }
		public byte[] EncodeToPNG() { return data; }
	}
}
