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
			string file = Path.Combine(Application.dataPath, "Resources", path);
			string name = Path.GetFileName(path);
			foreach (string ext in new[] { ".txt", ".json", ".bytes" })
				if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = name };
			foreach (string ext in new[] { ".png", ".jpg" })
				if (File.Exists(file + ext)) return new Texture2D(File.ReadAllBytes(file + ext)) { name = name };
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return Utf8Text.Decode(data); } }
	}

	public class Texture : Object
	{
	}

	// Keeps the encoded image bytes as they came (no decoding).
	public class Texture2D : Texture
	{
		byte[] data;
		internal Texture2D(byte[] data) { this.data = data; }
		public byte[] EncodeToPNG() { return data; }
	}

	static class Utf8Text
	{
		// UTF-8 without a byte-order mark.
		public static string Decode(byte[] b)
		{
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}
	}
}
