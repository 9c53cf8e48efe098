/*
 * Score effect that pulses its target each time Change delivers a new "Score". It shows the value,
 * then an ENTER_FRAME handler scales the target from 1 up to 1.5 over 0.3 seconds and back to 1
 * over another 0.3 seconds. At the end the handler restores scale 1 and removes itself.
 */
using System.Collections;
using Welrotec.Core.Display;
using UnityEngine;

public class SaleTweenNum : NumEffect
{
	private bool DoBack ;
	private float SaledoTime = 0.3f;
	private float SaleCurTime;
	
	public SaleTweenNum()
	{
		Name = "SaleTweenNum";
		framespeed = 0.01f;
	}
	
	public new void reInit()
	{
		base.reInit();
	}
	
	public new void init(GameScoreScript Target,int tScore,Hashtable Value)
	{
		base.init(Target,tScore,Value);
	}
	
	public new void Change(Hashtable Value)
	{
		score=(int)Value["Score"];
		
		ShowScore();
		
		// Resetting DoBack and SaleCurTime restarts the pulse at its grow phase, even
		// mid-animation.
		DoBack= false;
		
		SaleCurTime = 0;
		
		removeEventListener(Welrotec.Core.Events.Event.ENTER_FRAME, new EventHandlerFunction(UpdateTween));
		

		addEventListener(Welrotec.Core.Events.Event.ENTER_FRAME, new EventHandlerFunction(UpdateTween));
	}
	
	public void UpdateTween()
	{
		// A zero start time marks a fresh phase, and its first frame stamps Time.time. For
		// example, 0.15 s into the grow phase, scale = 1 + Lerp(0, 0.5, 0.5) = 1.25.
		if(SaleCurTime == 0)
		{
			SaleCurTime = Time.time;
		}
		
		
		float s = Time.time - SaleCurTime;
		
		if(s < SaledoTime)
		{
			float s1=1;
			if(!DoBack){
				s1 = 1+linear(0,0.5f,s/SaledoTime);
			}else{
				s1 = 1+linear(0.5f,0,s/SaledoTime);
			}
			
			Target.transform.localScale = new Vector3(s1,s1,s1);
		}else if(!DoBack)
		{
			// The grow phase is done; zeroing the start time lets the next frame begin the shrink
			// phase from 1.5.
			SaleCurTime = 0;
			DoBack = true;	
		}else
		{
			Target.transform.localScale = new Vector3(1,1,1);
			removeEventListener(Welrotec.Core.Events.Event.ENTER_FRAME, new EventHandlerFunction(UpdateTween));
		}
	}
	
	private float linear( float start,  float end,  float value)
	{
		return Mathf.Lerp(start, end, value);
	}
	
	public new void Dispose()
	{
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
