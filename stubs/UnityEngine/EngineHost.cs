// Stand-in for the Unity 4.x engine: the host's part that Unity itself would run (frame loop, mouse, scene list, log).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Sink for Debug.Log/print, sounds and device logs.
		public static Action<string> Log = Console.WriteLine;
		// Exceptions thrown by scripts called from the engine (logged and caught, as Unity does); cleared by Reset.
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static long serial;
		internal static int frame;
		static GameObject mouseTarget;
		static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();

		// Live scene objects in creation order (prefab assets excluded).
		public static IEnumerable<GameObject> SceneObjects
		{
			get { return objects.FindAll(g => !g.destroyed && !g.prefab); }
		}

		public static void Reset()
		{
			foreach (var g in objects)
			{
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
			}
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); Errors.Clear();
			frame = 0; mouseTarget = null;
			Time.time = 0; Time.deltaTime = 0;
			Input.mousePosition = Vector3.zero;
			Random.seed = 0;
		}

		// The root and its subtree become prefab assets: outside the scene, only used through Instantiate.
		public static void MarkPrefab(GameObject root)
		{
			root.prefab = true;
			foreach (Transform child in root.transform) MarkPrefab(child.gameObject);
		}

		public static void Run(float seconds, float dt = 1f / 30)
		{
			for (int n = (int)Math.Ceiling(seconds / dt - 1e-4); n > 0; n--) Step(dt);
		}

		// One frame: Start, Update, coroutines, LateUpdate, OnPostRender, then the pending Destroys.
		public static void Step(float dt)
		{
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			for (bool again = true; again; )
			{
				again = false;
				foreach (var mb in Behaviours())
					if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); again = true; }
			}
			foreach (var mb in Behaviours()) if (mb.started && Live(mb)) Call(mb, "Update");
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.Ready()) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var mb in Behaviours()) if (mb.started && Live(mb)) Call(mb, "LateUpdate");
			foreach (var g in SceneObjects)
			{
				var cam = g.camera;
				if (cam != null && cam.enabled && g.activeInHierarchy)
					foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb && mb.started && mb.enabled) Call(mb, "OnPostRender");
			}
			for (int i = 0; i < pendingDestroy.Count; i++) DestroyNow(pendingDestroy[i]);
			pendingDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);
		}

		// Mouse in screen pixels (origin bottom-left). Down goes to the scripts of the collider under the point;
		// Move (OnMouseDrag) and Up go to the object that got the Down.
		public static void MouseDown(float sx, float sy)
		{
			Input.mousePosition = new Vector3(sx, sy, 0);
			var cam = Camera.main;
			var hit = cam == null ? default(RaycastHit2D) : Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			mouseTarget = hit.collider == null ? null : hit.collider.gameObject;
			SendMouse("OnMouseDown");
		}
		public static void MouseMove(float sx, float sy)
		{
			Input.mousePosition = new Vector3(sx, sy, 0);
			SendMouse("OnMouseDrag");
		}
		public static void MouseUp(float sx, float sy)
		{
			Input.mousePosition = new Vector3(sx, sy, 0);
			SendMouse("OnMouseUp");
			mouseTarget = null;
		}
		static void SendMouse(string message)
		{
			if (mouseTarget == null || !mouseTarget.activeInHierarchy) return;
			foreach (var c in mouseTarget.components.ToArray()) if (c is MonoBehaviour mb) Call(mb, message);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var g in objects)
				if (!g.destroyed && !g.prefab)
					foreach (var c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}
		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void Call(MonoBehaviour mb, string name)
		{
			var key = (mb.GetType(), name);
			if (!callbacks.TryGetValue(key, out var m)) callbacks[key] = m = FindMessage(mb.GetType(), name, false, null);
			if (m != null) Invoke(mb, m, null);
		}

		// The most derived method of that name (public or not); with an argument, one taking it, else one without parameters.
		internal static MethodInfo FindMessage(Type type, string name, bool hasArg, object arg)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null;
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0) none = m;
					else if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
				}
				if (none != null) return none;
			}
			return null;
		}

		internal static void Invoke(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException ex) { Error(ex.InnerException); }
		}
		internal static void Error(Exception ex)
		{
			Errors.Add(ex);
			Log("exception: " + ex);
		}

		// Destroying a GameObject calls OnDestroy on the scripts of it and its children, then removes them.
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				var all = new List<GameObject>();
				Collect(g, all);
				foreach (var o in all)
					foreach (var c in o.components.ToArray()) if (!c.destroyed && c is MonoBehaviour mb) Call(mb, "OnDestroy");
				var t = g.transform;
				if (t.parentT != null) { t.parentT.children.Remove(t); t.parentT = null; }
				foreach (var o in all)
				{
					o.destroyed = true;
					foreach (var c in o.components) c.destroyed = true;
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				if (c is MonoBehaviour mb) Call(mb, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (var child in g.transform.children) Collect(child.gameObject, all);
		}
	}
}
