/*
 * Defines an event-dispatch contract. Listeners are keyed by a string name or an int id. A handler
 * is either parameterless or takes an Event. Dispatch methods come in two families, dispatchEvent
 * and dispatch, each with or without a data object, and clearEvents empties the registrations.
 */
using System;

public delegate void EventHandlerFunction();	
public delegate void DataEventHandlerFunction(Welrotec.Core.Events.Event e);

namespace Welrotec.Core.Events
{
	public interface IDispatcher
	{
		
		void addEventListener (string eventName, EventHandlerFunction handler);
		void addEventListener (int eventID, EventHandlerFunction handler);
		
		/// <summary>
		/// These overloads register handlers that receive the Event itself rather than nothing.
		/// </summary>
		void addEventListener (string eventName, DataEventHandlerFunction handler);
		void addEventListener (int eventID, DataEventHandlerFunction handler);
		
		void removeEventListener (string eventName, EventHandlerFunction handler);
		void removeEventListener (int eventID, EventHandlerFunction handler);
		
		void removeEventListener (string eventName, DataEventHandlerFunction handler);		
		void removeEventListener (int eventID, DataEventHandlerFunction handler);
		
		/// <summary>
		/// These overloads take an optional payload object, for handlers that need data.
		/// </summary>
		void dispatchEvent (int eventID);
		void dispatchEvent (int eventID, System.Object data);				
		
		void dispatchEvent (string eventName);
		void dispatchEvent (string eventName, System.Object data);				
		
		void dispatch (int eventID);				
		void dispatch (int eventID, System.Object data);
		
		void dispatch (string eventName);				
		void dispatch (string eventName, System.Object data);
		
		void clearEvents ();		
	}
}
