/*
 * Pops up a score number with a timer-driven scale tween, holds it for one second, then shrinks it
 * away. Show and Hide share one timer: its per-frame Percent drives scale, and TipState decides
 * whether that tween grows or shrinks. FrameCompleted either hides the tip or starts the
 * one-second hold coroutine. init must run before setInfo, Show or Hide, because it creates the
 * timer.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

public class ComboTip : DisplayObjectContainer{
	
	public GameScoreScript TipNum;

	private Welrotec.Core.Utils.Timer timer;
	
	public void init(){
		TipNum.init();
		
		timer = stage.GetObject().gameObject.AddComponent<Welrotec.Core.Utils.Timer>();
        addChild(timer, true);
        timer.init((int)TimerEvent.TYPE.ONELOOP_UPDATE, 0.4f, Welrotec.Core.Utils.Timer.TIMER_ENDLESS,null);
		timer.addEventListener(TimerEvent.TIMER,UpdateFrame);
		timer.addEventListener(TimerEvent.TIMER_COMPLETE,FrameCompleted);
		Hide();
	}

	private int SHOW_STATE ;
	private int TipState;
	private int HIDE_STATE = 1;
	
	/// <summary>
	/// A value of 0 hides at once; any other value plays the shrink tween, which ends in
	/// FrameCompleted in HIDE_STATE.
	/// </summary>
	public void Hide(float times=0){
		StopCoroutine ("HideWindowHandle");
		if(times == 0){
			visible = false;
		}
		else{
   			visible = true;
			timer.easetype = Welrotec.Core.Display.Sprite.EaseType.easeInBack;
			TipState = HIDE_STATE;
			timer.reset();
			timer.start();
		}
	}

	public void HideCompleted(){
		visible = false;
	}

	public void Show(){
		StopCoroutine ("HideWindowHandle");
		if(!visible){
			visible = true;
		}
		TipState = SHOW_STATE;
		scale = 0;
		timer.easetype = Welrotec.Core.Display.Sprite.EaseType.easeOutBack;
		timer.reset();
		timer.start();
	}
	
	public void UpdateFrame(Welrotec.Core.Events.Event e){

		// In the hide state a Percent of 0.25 gives scale 0.75; in the show state it gives 0.25.
		float nowPer = (float)(e.data as TimerEvent).TimePara["Percent"];


		if(TipState == HIDE_STATE){
			scale = 1-nowPer;
		}
		else{
			scale = nowPer;
		}
	}

	public void FrameCompleted(){
		if(TipState == HIDE_STATE){
			visible = false;
		}
		else{
			scale = 1;
			ShowCompleted();
		}
	}

	public void ShowCompleted(){
		StartCoroutine ("HideWindowHandle");
	}

	IEnumerator HideWindowHandle() {
       yield return new WaitForSeconds(1);
       Hide(1f);
    }
	
	public void setInfo(int score_num){
		TipNum.setNumber(score_num);
		Show();
	}

	public void Dispose(){
		StopCoroutine ("HideWindowHandle");
		clearEvents();
		base.Dispose();
		GameObject.Destroy(gameObject);
	}
}
