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
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Clones a GameObject tree (or the tree of a component's GameObject, returning the matching component);
		// other engine objects (materials, textures) are copied member by member.
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return go.CloneTree(null);
			if (original is Component c)
			{
				var map = new Dictionary<Object, Object>();
				c.gameObject.CloneTree(map);
				return map[c];
			}
			var copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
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
