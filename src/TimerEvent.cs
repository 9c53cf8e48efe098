using UnityEngine;
using System.Collections;

public class TimerEvent
{
	public Hashtable TimePara;
    public static string TIMER = "Timer";
    public static string TIMER_COMPLETE = "Timer_completed";

	public   TimerEvent(Hashtable TimePara)
    {
		this.TimePara = TimePara;
	}
}
