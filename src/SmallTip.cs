/*
 * Shows a pop-up tip that zooms in, stays briefly and zooms out. init instantiates tips_link[0] as
 * a child and adds a one-loop 0.5 s Timer whose TIMER ticks drive UpdateFrame and whose
 * TIMER_COMPLETE runs FrameCompleted. When the show pass completes, a coroutine waits one second
 * and calls HideSmallTip. When the hide pass completes, CLOSE_SMALLTIP is dispatched, or Dispose
 * runs when sendEvent is false.
 */
using System;
using Welrotec.Core.Display;
using UnityEngine;
using System.Collections;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;

public class SmallTip : DisplayObjectContainer
{

    public DisplayObject[] tips_link;

    public static String SHOW_SMALLTIP = "smallTipshow_event";
	public static String CLOSE_SMALLTIP = "smallTipclose_event";

    public static string Fade_fromNormalToSmall = "NormalToSmall";
    public static string Fade_fromNormalToBig = "NormalToBig";
    public static string Fade_fromZeroToNormal = "ZeroToNormal";
    public static string Fade_fromNormalToZero = "NormalToZero";
    public static string Fade_fromBigToNormal = "BigToNormal";

    private String AnimShow = String.Empty;
    private String AnimHide = String.Empty;

    /// <summary>
    /// SHOW_STATE keeps the int default 0, so a tip that has not been hidden counts as showing.
    /// </summary>
    int SHOW_STATE;
    int HIDE_STATE = 1;
    int TipState;

    private DisplayObject tipObject;

    public SmallTip()
    {

    }
    

    /**
     * init 
     */
    private float BIGSCALE = 3.0f;

	private bool sendEvent=true;

    private Timer timer;
    /// <summary>
    /// Must run before ShowSmallTip or HideSmallTip, which use the timer created here.
    /// </summary>
    public void init(int Index = 0,Hashtable Para=null)
    {
        AnimShow = Fade_fromBigToNormal;
        AnimHide = Fade_fromNormalToBig;

       
        tipObject = UnityEngine.Object.Instantiate(tips_link[0]) as DisplayObject;
        addChild(tipObject, true);
        tipObject.x = 0;
        tipObject.y = 0;
        




        
        timer = stage.GetObject().AddComponent<Timer>();
        addChild(timer,true);
        timer.init(Timer.TIMER_ONELOOP_UPDATE,0.5f);
        timer.addEventListener(TimerEvent.TIMER, UpdateFrame);
        timer.addEventListener(TimerEvent.TIMER_COMPLETE, FrameCompleted);


    }

    /**
     * Show Pop Up window 
     */
    public void ShowSmallTip()
    {
        if (AnimShow == Fade_fromBigToNormal)
        { 
            scale = BIGSCALE;
        }

        timer.easetype = EaseType.easeOutBack;
        TipState = SHOW_STATE;
        timer.start();

    }

    public void UpdateFrame(Welrotec.Core.Events.Event e)
    {
		// Percent is the timer's progress. Showing shrinks from BIGSCALE to 1: at 0.5 the scale is
		// 3 - 2 × 0.5 = 2. Hiding with NormalToBig grows from 1 to BIGSCALE, also 2 at 0.5.
		float Percent = (float)(e.data as TimerEvent).TimePara["Percent"];
		if(TipState==HIDE_STATE){
			if(AnimHide==Fade_fromNormalToZero){
				scale=1-Percent;
			}else if(AnimHide==Fade_fromNormalToBig){
				scale=1.0f+(BIGSCALE-1.0f)*Percent;
			}
		}else{
			if(AnimShow==Fade_fromBigToNormal){
				scale=BIGSCALE-(BIGSCALE-1.0f)*Percent;
			}

		}
		

    }

    public void FrameCompleted()
    {
		

        if (TipState == HIDE_STATE)
        {
			// Scale 0 hides the tip before listeners react to the close event.
			scale=0;
			if(sendEvent){
			dispatch (SmallTip.CLOSE_SMALLTIP, new EventData (this));
			}else{
				Dispose();
			}
          
        }
        else
        {
            if (AnimShow == Fade_fromBigToNormal)
            {
                scale = 1.0f;
            }
          
			// Started by name so that HideSmallTip and Dispose can stop it by the same name.
			StartCoroutine("HideWindowHandle");
				
            
        }
       

    }

    IEnumerator HideWindowHandle()
    {
       
			yield return new WaitForSeconds(1.0f);
			HideSmallTip();
    }

    public void HideSmallTip()
    {
        // Stopping the pending coroutine lets a caller hide early without a second hide pass a
        // second later; reset makes the hide pass start from zero progress.
        StopCoroutine("HideWindowHandle"); 
       
        
			TipState = HIDE_STATE;
			timer.easetype = EaseType.easeInBack;
			timer.reset();
			timer.start();
			
		
    }
	
	
	
	public void Dispose(){
		StopCoroutine ("HideWindowHandle");
		clearEvents ();
		base.Dispose ();
		UnityEngine.Object.Destroy (this.gameObject);
	}
}
