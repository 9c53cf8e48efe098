/*
 * Event payload that wraps a caller-supplied Hashtable, plus the event names that Timer
 * dispatches.
 */
using UnityEngine;
using System.Collections;

public class TimerEvent
{
	public Hashtable TimePara;
    public static string TIMER = "Timer";
    public static string TIMER_COMPLETE = "Timer_completed";
	public enum TYPE { LOOP_TIMES = 1, ONELOOP_UPDATE = 2 }

	public   TimerEvent(Hashtable TimePara)
    {
		this.TimePara = TimePara;
	}
}
