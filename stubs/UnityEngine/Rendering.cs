// Stand-in for the Unity 4.x engine: render-only Material, Shader, Mesh, GL and HideFlags (they keep values, draw nothing).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags
	{
		HideAndDontSave = 13
	}

	public class Shader : Object
	{
		// Every name is found (no shader files here).
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		// 4.x: a material from shader source text.
		public Material(string contents) : this(new Shader { name = contents }) { }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
		public Vector2 mainTextureOffset { get; set; }

		// Particle shaders tint with _TintColor, the others with _Color; a property once set is there too.
		public bool HasProperty(string propertyName)
		{
			if (colors.ContainsKey(propertyName)) return true;
			bool particles = shader != null && shader.name.StartsWith("Particles/");
			return propertyName == (particles ? "_TintColor" : "_Color");
		}
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public bool SetPass(int pass) { return true; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public static class GL
	{
		public const int LINES = 1;
		public const int QUADS = 7;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
	}
}
