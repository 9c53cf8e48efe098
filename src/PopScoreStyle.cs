/*
 * Pop-up score label. init writes the number into Txt, records the start height and scales the
 * label in from zero with iTween. When the scale-in completes, ScoreShow starts a per-frame loop
 * that makes the label rise at a slowing speed and jitters its scale and alpha briefly. The loop
 * then scales the label out, and PopScoreCompleted either dispatches POP_SCORE_END or disposes.
 */
using System.Collections;
using Welrotec.Core.Display;
using UnityEngine;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

public class PopScoreStyle : DisplayObject
{
	public GameScoreScript Txt;

	private int frame;

	private float y1;
	
	private int s_t;
	
	private int _score;
	
	private bool endEvent;
	
	/// <summary>
	/// This is the per-frame rise, reduced by Jian_add each frame. After 12 frames it is 0.015 - 12
	/// * 0.0004 = 0.0102, so the label slows as it climbs.
	/// </summary>
	private float yJian = 0.015f;
	private float Jian_add = 0.0004f;
	public PopScoreStyle ()
	{
		
	}
	
	public int score
	{
		get{return _score;}
	}

	public void init(int score,float initx = 0,float inity = 0,Hashtable Para = null)
	{
		this._score = score;
		// A zero initx or inity keeps the current coordinate, so zero cannot be set through this
		// call.
		if(initx != 0)
		{
			x = initx;
		}
		if(inity != 0)
		{
			y = inity;
		}
		Txt.init();
		Txt.setNumber(score);
		if(Para != null && Para["endEvent"] != null)
		{
			endEvent = (bool)Para["endEvent"];
		}
		
		// y1 is taken after positioning so the rise starts from the current world height.
		// SetFlashPostion refreshes it for the same reason.
		y1 = transform.position.y;
		framespeed = 0.05f;
		
		iTween.ScaleFrom(gameObject,iTween.Hash("scale",new Vector3(0,0,0),"easeType","easeOutBack","time",0.3f,"oncompletetarget",gameObject,"oncomplete","ScoreShow"));
	
	}
	
	public void ScoreShow()
	{
		addEventListener(Event.ENTER_FRAME, updateFrame);
	}
	
	public void updateFrame()
	{
		yJian -= Jian_add;
		y1+=yJian;
		transform.position = new Vector3(transform.position.x,y1,transform.position.z);
		++frame;

		// This runs only on frames 9, 10 and 11: scale is randomised within 0.90–1.05 and alpha
		// within 0.90–1.00.
		if(frame > 8 && frame < 12)
		{
			float s = 0.95f+Random.Range(-0.05f, 0.1f);
			alpha = 0.95f+Random.Range(-0.05f, 0.05f);
			
			transform.localScale = new Vector3(s,s,s);
		}else if(frame == 12)
		{
			removeEventListener(Event.ENTER_FRAME,new EventHandlerFunction(updateFrame));
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0f,0f,0f),"easeType","easeInBack","time",0.3f,"oncompletetarget",gameObject,"oncomplete","PopScoreCompleted"));
		}
	}
	
	public void stop()
	{
		removeEventListener(Event.ENTER_FRAME,new EventHandlerFunction(updateFrame));
	}
	
	public void play()
	{
		addEventListener(Event.ENTER_FRAME, new EventHandlerFunction(updateFrame));
	}
	
	public new void SetFlashPostion(float x,float y)
	{
		
		base.SetFlashPostion(x,y);
		y1 = transform.position.y;

	}

	public void PopScoreCompleted()
    {
		// When endEvent is set, this method dispatches with itself as the event data and does not
		// dispose.
		if(endEvent)
		{
			EventData Data = new EventData(this);
			dispatch(Event.POP_SCORE_END,Data);
		}else{
			Dispose();
		}
    }

	public void Dispose()
	{
		clearEvents();
		base.Dispose();
		Destroy(gameObject);
	}
	
	private void OnDestroy()
	{
		if(!deleted)
		{
			Dispose();
		}
	}
}
