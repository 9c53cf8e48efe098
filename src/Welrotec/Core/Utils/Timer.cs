/*
 * Frame-driven timer that measures Time.time in LateUpdate and dispatches TimerEvent.TIMER ticks
 * and TimerEvent.TIMER_COMPLETE. Call init to set mode, interval and optional parameters, then
 * call start. stop pauses it, a later start resumes by shifting the reference time past the paused
 * span, and reset clears the count. Loop mode ticks every delay seconds until repeatCount ticks;
 * one-loop mode ticks each frame with a Percent in updatePara and completes once delay has passed.
 */
using UnityEngine;
using System.Collections;

namespace Welrotec.Core.Utils
{
    public class Timer : Welrotec.Core.Display.Sprite
    {
        public const int    TIMER_LOOP_TIMES                = 1;
        public const int    TIMER_ONELOOP_UPDATE            = 2;

	    /// <summary>
	    /// A repeatCount equal to this value never completes.
	    /// </summary>
	    public const int 	TIMER_ENDLESS          	        =  10000;
	
	    private int         timer_currentCount;
	    private int         timer_type                      = TIMER_LOOP_TIMES;
	    private int         timer_repeatCount               = 1;
	    /// <summary>
	    /// True while an initial wait, set through the "delay" parameter, must pass before counting
	    /// starts.
	    /// </summary>
	    private bool        timer_isDelay;
	    private bool        timer_running;
	    private float       timer_delay;
	    private float       timer_beginDelayTime;
	    /// <summary>
	    /// Reference time for the current interval; 0 means unset, and LateUpdate then fills it
	    /// with the current time.
	    /// </summary>
	    private float       timer_lasttime;
	    /// <summary>
	    /// Time.time at the last stop, used by start to skip the paused span.
	    /// </summary>
	    private float       timer_pauseTimes;
        private TimerEvent  udateEventData;
        private TimerEvent  completedEventData;

        private Hashtable   updatePara;
        private Hashtable   completePara;

	    public Timer()
    	{
    	}
	
	    public bool running
        {
	        get
    	    {
	            return timer_running;
	        }
	    }

        public float delay
	    {
	        get
            {
	            return timer_delay;
	        }
    
	        set
            {
	            timer_delay = value;
	        }
	    }
    
	    public int repeatCount
	    {
	        get
	        {
	            return timer_repeatCount;
	        }
    
	        set
	        {
	            timer_repeatCount = value;
	        }
	    }
    
	    public int currentCount
	    {
	        get
	        {
	            return timer_currentCount;
	        }
	    }

        /// <summary>
        /// "delay" must hold a boxed float and "timer_ease" a boxed int, because the unboxing casts
        /// do not convert types. "updatePara" and "completePara" become the data of tick and
        /// completion events, and missing keys leave those tables as they were.
        /// </summary>
        public void init(int type, float delay, int repeatCount = TIMER_ENDLESS , Hashtable Para = null)
    	{
	        timer_type          = type;
	        timer_delay         = delay;
	        timer_repeatCount   = repeatCount;
	        timer_lasttime      = 0f;
	        timer_pauseTimes    = 0f;
	        timer_currentCount  = 0;
	        timer_beginDelayTime = 0f;
            timer_running = false;
            if (Para != null)
            {
                if (Para["delay"] != null)
                {
                    timer_beginDelayTime = (float)Para["delay"];
                    if (timer_beginDelayTime > 0)
                    {
                        timer_isDelay = true;
                    }
                }
                if (Para["updatePara"] != null)
                {
                    updatePara = (Hashtable)Para["updatePara"];
                }
                if (Para["completePara"] != null)
                {
                    completePara = (Hashtable)Para["completePara"];
                }
                if (Para["timer_ease"] != null)
                {
                    easetype = (EaseType)(int)Para["timer_ease"];
                }
            }
    	}

	    public  void start(float _delay = 0f)
    	{
	        if (!running)
    	    {
	            if (_delay > 0f)
	                timer_delay = _delay;
	            // Example: started at 2, stopped at 5 and restarted at 8 gives 2 + 8 - 5 = 5, so 3
	            // seconds still count as elapsed, as they did at the stop. On a first start both
	            // values are 0, and the result is the current time.
	            timer_lasttime = timer_lasttime + Time.time - timer_pauseTimes;
	            timer_running = true;
	        }
	    }
    
	    public void stop()
	    {
	        if (running)
	        {
	            timer_pauseTimes = Time.time;
	            timer_running = false;
	        }
	    }
    
	    public  void reset()
	    {
	        if(running)
	        {
	            stop();
	        }

	        timer_lasttime = 0f;
	        timer_pauseTimes = 0f;
	        timer_currentCount = 0;
            // The initial wait applies again after a reset, and the timer stays stopped until
            // start is called.
            if (timer_beginDelayTime > 0)
            {
                timer_isDelay = true;
            }

	    }
    
	    private void LateUpdate()
	    {
	        if (running == true)
	        {
	            if (timer_lasttime == 0f)
	            {
	                timer_lasttime = Time.time;
	            }
    			
                // Nothing is dispatched during the initial wait; when it ends the reference is
                // cleared, so the next frame starts the first interval.
                if (timer_isDelay == true)
                {
                    if (Time.time - timer_lasttime >= timer_beginDelayTime)
                    {
                        timer_isDelay = false;
                        timer_lasttime = 0f;
                    }
                    return;
                }
    
	            if (timer_type == TIMER_LOOP_TIMES)
	            {
	                float now = Time.time;
	                if (now - timer_lasttime >= delay)
	                {
	                    // The reference moves to the frame time, not forward by delay, so lag is
	                    // not made up. With delay 1 and a tick seen at 1.02, the next tick is due
	                    // at 2.02.
	                    timer_lasttime = now;
	                    timer_currentCount++;
                        // With repeatCount 3, ticks 1 and 2 dispatch TIMER, and the third stops
                        // the timer and dispatches only TIMER_COMPLETE.
                        if (repeatCount != TIMER_ENDLESS && timer_currentCount >= repeatCount)
	                    {
	                        stop();
                            if (completePara != null)
                            {
                                if (completedEventData == null)
                                {
                                    completedEventData = new TimerEvent(completePara);
                                }
                                // The same TimerEvent object is reused for every dispatch, built
                                // once from completePara.
                                dispatch(TimerEvent.TIMER_COMPLETE, completedEventData);
                            }
                            else
                            {
                                dispatch(TimerEvent.TIMER_COMPLETE);
                            }
	                    }
                        else if (updatePara != null)
                        {
                            if (udateEventData == null)
                            {
                                udateEventData = new TimerEvent(updatePara);
                            }
                            dispatch(TimerEvent.TIMER, udateEventData);
                        }
                        else
	                    {
	                        dispatch(TimerEvent.TIMER);
                        }
	                }
	            }
                else if (timer_type == TIMER_ONELOOP_UPDATE)
                {
                    float now = Time.time;
                    if (now - timer_lasttime >= delay)
                    {
                        // Completion stops the timer without a final tick, so listeners never
                        // receive a Percent of 1.
                        stop();
                        if (completePara != null)
                        {
                            if (completedEventData == null)
                            {
                                completedEventData = new TimerEvent(completePara);
                            }
                            dispatch(TimerEvent.TIMER_COMPLETE, completedEventData);
                        }
                        else
                        {
                            dispatch(TimerEvent.TIMER_COMPLETE);
                        }
                    }
                    else
                    {
                        // Fraction of delay elapsed, from 0 to below 1; for example, 0.5 seconds
                        // into a 2 second delay gives 0.25 before easing.
                        float per=(now - timer_lasttime) / delay;
                        if (updatePara == null)
                        {
                            updatePara = new Hashtable();
                        }
                        if(easetype!=EaseType.linear)
                        {
                            per = ApplyEasing(0, 1, per);
                        }

                        if (updatePara == null)
                            updatePara = new Hashtable();
                        if (udateEventData == null)
                        {
                            udateEventData = new TimerEvent(updatePara);
                        }

                        // Percent is written into updatePara, which is the table held by the
                        // reused event, so listeners read the current frame's value.
                        if (updatePara.ContainsKey("Percent"))
                            updatePara["Percent"] = per;
                        else
                            updatePara.Add("Percent", per);

                        dispatch(TimerEvent.TIMER, udateEventData);
                    }
                }
	        }
	    }

	    /// <summary>
	    /// Returns the seconds left in the current interval. It returns 0 when stopped or overdue,
	    /// and the whole delay before the first frame sets the reference time.
	    /// </summary>
	    public float GetTimerLeftTimes()
	    {
	        if (running == true)
	        {
	            if (timer_lasttime == 0f)
	            {
	                return delay;
	            }
		        else
	            {
	                float left = delay - (Time.time - timer_lasttime);
		            if (left <= 0f)
		            {
			            return 0f;
		            }
		            else
		            {
			            return left;
		            }
	            }
	            
	        }
	        return 0f;
	    }

        public void ClearTimerEventPara()
        {
            udateEventData = null;
            completedEventData = null;

            updatePara = null;
            completePara = null;

            // Also removes every listener, so listeners must be registered again before the timer
            // is reused.
            clearEvents();
        }

        public new void Dispose()
        {
            stop();
            ClearTimerEventPara();
            clearEvents();
            base.Dispose();
            Destroy(gameObject);
        }

        void OnDestroy()
        {
            // Runs Dispose when Unity destroys the object without it, unless deleted is already
            // set.
            if (!this.deleted)
            {
                Dispose();
            }
        }
    }
}
