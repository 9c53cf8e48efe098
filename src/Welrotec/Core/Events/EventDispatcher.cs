/*
 * Flash-like event dispatcher: listener lists per event name (int ids are their own keys). A handler
 * added twice is kept once; removal matches delegates by equality. dispatch calls a copy of the list,
 * so handlers may remove themselves; a data handler receives new Event(name, data).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welrotec.Core.Events
{
	/// <summary>
	/// Delegates are stored untyped under each key and told apart at dispatch time: handlers
	/// without parameters are called bare, and data handlers get an Event.
	/// </summary>
	public class EventDispatcher : MonoBehaviour, IDispatcher
	{
		/// <summary>
		/// 缓动类型 (names equal the iTween ease names)
		/// </summary>
		public enum EaseType { linear, easeInBack, easeOutBack }

		/// <summary>
		/// Keys are objects, so the string "5" and the int 5 are different events.
		/// </summary>
		private Dictionary<object, List<Delegate>> dispatcher_listeners = new Dictionary<object, List<Delegate>>();

		private void AddListener(object key, Delegate handler)
		{
			List<Delegate> list;
			if (!dispatcher_listeners.TryGetValue(key, out list))
			{
				dispatcher_listeners[key] = list = new List<Delegate>();
			}
			// Contains uses delegate equality, so the same method on the same object is not added
			// twice.
			if (!list.Contains(handler))
			{
				list.Add(handler);
			}
		}

		private void RemoveListener(object key, Delegate handler)
		{
			List<Delegate> list;
			if (dispatcher_listeners.TryGetValue(key, out list))
			{
				list.Remove(handler);
			}
		}

		private void Dispatch(object key, object data)
		{
			List<Delegate> list;
			if (!dispatcher_listeners.TryGetValue(key, out list))
			{
				return;
			}
			// Iterating a copy lets a handler add or remove listeners during dispatch; a handler
			// removed mid-dispatch still runs this time.
			foreach (Delegate handler in list.ToArray())
			{
				// Any delegate that is not an EventHandlerFunction is cast to
				// DataEventHandlerFunction. For an int id the Event's name is its decimal text, so
				// id 3 gives "3".
				if (handler is EventHandlerFunction)
				{
					((EventHandlerFunction)handler)();
				}
				else
				{
					((DataEventHandlerFunction)handler)(new Event(key.ToString(), data));
				}
			}
		}

		public void addEventListener(string eventName, EventHandlerFunction handler) { AddListener(eventName, handler); }
		public void addEventListener(int eventID, EventHandlerFunction handler) { AddListener(eventID, handler); }
		public void addEventListener(string eventName, DataEventHandlerFunction handler) { AddListener(eventName, handler); }
		public void addEventListener(int eventID, DataEventHandlerFunction handler) { AddListener(eventID, handler); }

		public void removeEventListener(string eventName, EventHandlerFunction handler) { RemoveListener(eventName, handler); }
		public void removeEventListener(int eventID, EventHandlerFunction handler) { RemoveListener(eventID, handler); }
		public void removeEventListener(string eventName, DataEventHandlerFunction handler) { RemoveListener(eventName, handler); }
		public void removeEventListener(int eventID, DataEventHandlerFunction handler) { RemoveListener(eventID, handler); }

		public void dispatchEvent(int eventID) { Dispatch(eventID, null); }
		public void dispatchEvent(int eventID, object data) { Dispatch(eventID, data); }
		public void dispatchEvent(string eventName) { Dispatch(eventName, null); }
		public void dispatchEvent(string eventName, object data) { Dispatch(eventName, data); }

		/// <summary>
		/// dispatch is a second name for dispatchEvent, with the same four overloads.
		/// </summary>
		public void dispatch(int eventID) { Dispatch(eventID, null); }
		public void dispatch(int eventID, object data) { Dispatch(eventID, data); }
		public void dispatch(string eventName) { Dispatch(eventName, null); }
		public void dispatch(string eventName, object data) { Dispatch(eventName, data); }

		/// <summary>
		/// Only string names are looked up here; a name whose handlers were all removed counts as
		/// having none.
		/// </summary>
		public bool hasEventListener(string eventName)
		{
			List<Delegate> list;
			return dispatcher_listeners.TryGetValue(eventName, out list) && list.Count > 0;
		}

		public void clearEvents()
		{
			dispatcher_listeners.Clear();
		}

		/// <summary>
		/// Disposing only drops the listeners; it does not destroy the component.
		/// </summary>
		public void Dispose()
		{
			clearEvents();
		}
	}
}
