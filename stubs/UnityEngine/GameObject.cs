// Stand-in for the Unity 4.x engine: GameObject (components, activity, SendMessage, tree cloning for Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool selfActive = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// This only stores the flag; Unity's SetActive also calls OnEnable or OnDisable, and Awake
		/// on first activation.
		/// </summary>
		public void SetActive(bool value) { selfActive = value; }

		internal void Attach(Component c)
		{
			c.go = this;
			c.serial = ++EngineHost.serial;
			components.Add(c);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// The component gets no Awake or OnEnable here, unlike Unity's AddComponent on an
			// active object; its first callback is Start in a later EngineHost.Step.
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Every script on the object gets the message (enabled or not); inactive objects get nothing.
		public void SendMessage(string methodName) { Send(methodName, false, null); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value); }
		void Send(string methodName, bool hasArg, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				var m = EngineHost.FindMessage(c.GetType(), methodName, hasArg, value);
				if (m == null) continue;
				received = true;
				EngineHost.Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received) EngineHost.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Instantiate: a new tree of objects with new component instances; serialisable fields are copied and
		// references into the original tree are remapped to the clones.
		internal void CloneTree(Dictionary<Object, Object> map)
		{
			CloneObjects(this, null, map).name = name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
		}
		static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name);
			dst.selfActive = src.selfActive;
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			if (parent != null) { dt.parentT = parent; parent.children.Add(dt); }
			dt.localPosition = st.localPosition; dt.localScale = st.localScale; dt.eulerAngles = st.eulerAngles;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(n);
				map[c] = n;
			}
			foreach (var child in st.children) CloneObjects(child.gameObject, dt, map);
			return dst;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// Script fields count only if public and of these types; Unity also copies
					// SerializeField private fields and [Serializable] user classes, which here
					// keep their constructor values.
					if (!engine && (!f.IsPublic || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}
		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Plain(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Plain(t.GetGenericArguments()[0]);
			return Plain(t);
		}
		static bool Plain(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == typeof(Object).Assembly);
		}
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(CopyValue(e, map));
				return n;
			}
			return v;
		}
	}
}
