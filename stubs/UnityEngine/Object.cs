// Stand-in for the Unity 4.x engine: Object, the base of every engine object (identity, Instantiate, deferred Destroy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public HideFlags hideFlags;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Clones the GameObject tree (of a component's GameObject too) and returns the clone of the original.
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			(original is Component c ? c.gameObject : (GameObject)original).CloneTree(map);
			return map[original];
		}
		// Deferred to the end of the frame (EngineHost.Step), as in Unity.
		public static void Destroy(Object obj) { if ((object)obj != null && !obj.destroyed) EngineHost.pendingDestroy.Add(obj); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (var g in EngineHost.SceneObjects)
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
	}
}
