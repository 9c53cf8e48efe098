// Stand-in for the Unity 4.x engine: Transform (hierarchy, position and scale; rotation is kept but not composed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[System.NonSerialized] internal Transform parentT;
		[System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = Vector3.one, euler;

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + Vector3.Scale(parentT.lossyScale, localPos); }
			set { localPos = parentT == null ? value : Divide(value - parentT.position, parentT.lossyScale, localPos); }
		}
		// Setting the parent keeps the world position and scale, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 pos = position, scl = lossyScale;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = pos;
				localScl = value == null ? scl : Divide(scl, value.lossyScale, localScl);
			}
		}
		/// <summary>
		/// Enumerates a copy of the child list, so reparenting a child inside a foreach leaves the
		/// loop intact; Unity walks the live child list by index, where such reparenting skips
		/// children.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		static Vector3 Divide(Vector3 v, Vector3 s, Vector3 keep)
		{
			return new Vector3(s.x == 0 ? keep.x : v.x / s.x, s.y == 0 ? keep.y : v.y / s.y, s.z == 0 ? keep.z : v.z / s.z);
		}
	}
}
