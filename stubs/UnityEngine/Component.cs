// Stand-in for the Unity 4.x engine: Component, Behaviour, MonoBehaviour (with coroutines), WaitForSeconds.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal long serial;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return go.audio; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so changing it calls no OnEnable or OnDisable, which Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: it resumes in a later frame, after a WaitForSeconds has passed or a WWW has finished.
	internal sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal object waitFor;
		internal int waitFrame;
		internal float resumeAt;
		internal bool done;

		internal bool Ready()
		{
			if (EngineHost.frame <= waitFrame) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is WWW w) w.Wait();
			return true;
		}
		// Runs to the next yield.
		internal void Advance()
		{
			bool moved;
			try { moved = routine.MoveNext(); }
			catch (Exception ex) { EngineHost.Error(ex); moved = false; }
			if (!moved) { done = true; return; }
			waitFor = routine.Current;
			waitFrame = EngineHost.frame;
			if (waitFor is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public static void print(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }

		/// <summary>
		/// This returns nothing here, while Unity's StartCoroutine returns the Coroutine it
		/// started.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Begin(routine, null); }
		public void StartCoroutine(string methodName)
		{
			var m = EngineHost.FindMessage(GetType(), methodName, false, null);
			if (m != null) Begin((IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (var c in EngineHost.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}
		void Begin(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				EngineHost.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return;
			}
			var c = new Coroutine { owner = this, methodName = methodName, routine = routine };
			c.Advance();
			if (!c.done) EngineHost.coroutines.Add(c);
		}
	}
}
