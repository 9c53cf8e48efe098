/*
 * A pause-aware interval timer in milliseconds, built on an endlessly looping Timer component. Its
 * static pause state is shared by all instances: GetTimer returns game time minus total paused
 * time, and the value freezes while paused. Each tick only dispatches TIMER once the full delay
 * has passed on that clock. Otherwise it rearms the underlying timer for the remainder. Call init,
 * then start.
 */
using UnityEngine;

public class NewTimer	:	Welrotec.Core.Display.DisplayObjectContainer{

	public static bool paused;
	public static float pauseTime;
	public static float totalPausedTime;
	/// <summary>
	/// The adjusted time of the last start or dispatch, used as the base for elapsed checks.
	/// </summary>
	private float adjustedStartTime;
	/// <summary>
	/// The interval currently loaded into the underlying timer. It differs from delay after a
	/// shortened restart.
	/// </summary>
	private float usingDelay;
	private bool isstop;	
	

	private float delay;
	private int repeatCount;
	private int currentCount;
	private Welrotec.Core.Utils.Timer timer;

	
	public static string TIMER = "newtimer_timer";

	public void init(float delay,int repeatCount=0)
	{
		this.delay = delay;
		this.repeatCount = repeatCount;
		this.currentCount = 0;

		timer = stage.GetObject().gameObject.AddComponent<Welrotec.Core.Utils.Timer>();
		addChild(timer, true);
		// delay is in milliseconds but Timer takes seconds, hence the division by 1000.
		timer.init(Welrotec.Core.Utils.Timer.TIMER_LOOP_TIMES,delay/1000,Welrotec.Core.Utils.Timer.TIMER_ENDLESS,null);
		timer.addEventListener(TimerEvent.TIMER,timerEventListener);
	}

	public static float GetTimer()
	{
		if(paused)
		{

			// While paused, time reads as of the pause moment. For example, pauseTime 5000 with
			// 1000 already paused gives 4000.
			return pauseTime-totalPausedTime;
		}

		return getTime()-totalPausedTime;
	}

	private static float  getTime()
	{
		return Time.time * 1000;

	}

	public static void pause()
	{
		if(paused){
			return;
		}

		paused = true;
		pauseTime = getTime();
	}

	public static void unpause()
	{
		if(!paused)
		{
			return;
		}

		paused  = false;
		// A pause from 3000 to 4500 adds 1500.
		totalPausedTime += getTime()-pauseTime;
	}


	public void start()
	{
		adjustedStartTime  = GetTimer();
		this.usingDelay = this.delay;
		this.isstop = false;
		timer.reset();
		timer.start(delay/1000);
	}

	public void stop()
	{
		isstop = true;
		timer.stop();
	}

	public void timerEventListener()
	{
		if(isstop)
		{
			return;
		}


		currentCount++;

		if(paused){
			this.timer.stop();
			// Ticks during a pause are not counted. The timer is rearmed for the remaining delay,
			// with a minimum of 1 ms.
			this.usingDelay = Mathf.Max(this.delay-(GetTimer()-adjustedStartTime),1);
			this.currentCount--;
			this.timer.reset();
			this.timer.start(usingDelay/1000);

		}else if(GetTimer()-this.adjustedStartTime >= this.delay )
		{
			this.adjustedStartTime = GetTimer();
			if(this.usingDelay != this.delay)
			{
				this.usingDelay = this.delay;
				this.timer.reset();
				this.timer.start(usingDelay/1000);
			}
			this.dispatch(TIMER);
			// A repeatCount of 0 repeats forever. With 3, the timer stops after the third
			// dispatch.
			if(this.repeatCount != 0 && this.currentCount >= this.repeatCount)
			{
				this.timer.stop();
			}
		}else
		{
			this.timer.stop();
			// The tick came early. For example, delay 1000 with 700 ms elapsed rearms the timer
			// for 300 ms without counting the tick.
			this.usingDelay = Mathf.Max(this.delay-(GetTimer()-this.adjustedStartTime),1);
			this.currentCount --;
			this.timer.reset();
			this.timer.start(this.usingDelay/1000);
		}
	}
	/// <summary>
	/// This clears the shared pause state for all instances. It does not touch running timers.
	/// </summary>
	public static void reset()
	{
		paused = false;
		totalPausedTime = 0;		
	}

	public void Dispose()
	{	
		timer.Dispose();
		base.Dispose();
		Destroy(gameObject);
	}
}
