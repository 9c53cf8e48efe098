// Stand-in for the Unity 4.x engine: renderers and mesh filter (render-only: they keep their values, draw nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material[] shared = new Material[0];
		[NonSerialized] bool instanced;

		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!instanced) { shared = Array.ConvertAll(shared, m => m == null ? null : new Material(m)); instanced = true; }
				return shared;
			}
		}
		public Material material
		{
			get
			{
				if (materials.Length == 0) shared = new[] { new Material((Shader)null) };
				return shared[0];
			}
			set { shared = new[] { value }; instanced = true; }
		}
	}

	public class SpriteRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Color startColor = Color.white, endColor = Color.white;
		public List<Vector3> positions = new List<Vector3>();

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count)
		{
			while (positions.Count > count) positions.RemoveAt(positions.Count - 1);
			while (positions.Count < count) positions.Add(Vector3.zero);
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class MeshFilter : Component
	{
		Mesh meshValue;
		public Mesh mesh { get { return meshValue ?? (meshValue = new Mesh()); } }
	}
}
