// Stand-in for the Unity 4.x engine: Component, Behaviour, MonoBehaviour (with coroutines), YieldInstruction, WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal long serial;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return go.audio; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine; yielding one waits until it has finished.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int waitFrame;
		internal float resumeAt;
		internal bool done;

		internal bool Ready()
		{
			if (EngineHost.frame <= waitFrame) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is WWW w) { w.Wait(); return true; }
			if (waitFor is Coroutine c) return c.done;
			return true;
		}
		// Runs to the next yield; a yielded IEnumerator runs nested.
		internal void Advance()
		{
			while (stack.Count > 0)
			{
				var e = stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { EngineHost.Error(ex); break; }
				if (!moved) { stack.Pop(); continue; }
				if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
				waitFor = e.Current;
				waitFrame = EngineHost.frame;
				if (waitFor is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
				return;
			}
			done = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public static void print(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = EngineHost.FindMessage(GetType(), methodName, false, null);
			return Begin(m == null ? null : (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (var c in EngineHost.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}
		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				EngineHost.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, methodName = methodName };
			c.stack.Push(routine);
			c.Advance();
			if (!c.done) EngineHost.coroutines.Add(c);
			return c;
		}
	}
}
