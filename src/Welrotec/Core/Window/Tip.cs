/*
 * Shows a self-dismissing text tip: the measured text width stretches the center backing piece and
 * pushes the two end caps outward, then the window opens under the fixed id 25. WindowsIn starts a
 * one-shot 1.3 second timer whose completion hides the window, and WindowsOut disposes it.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Fonts;
using Welrotec.Core.Display;
using Welrotec.Core.Utils;

namespace Welrotec.Core.Window{
public class Tip: WindowsBase{
	
	public const int WindowId = 25;
	
	public DisplayObject leftObj;
	public DisplayObject centerObj;
	public DisplayObject rightObj;
	public DisplayObjectContainer Text;

	private Timer DimissTime;

	private float center_width = 10f;

	private float left_width = 25f;
	private float right_width = 25f;

	public void Init(string fontName, string txtstr,Hashtable Para){
		addChild(Text,false);
		addChild(leftObj,false);
		addChild(centerObj,false);
		addChild(rightObj,false);
		float alphaNum = 0.8f;
		leftObj.alpha = alphaNum;
		centerObj.alpha = alphaNum;
		rightObj.alpha = alphaNum;
		
		// The timer is created only once per instance, so repeated Init calls reuse it.
		if(DimissTime == null){
			DimissTime = stage.GetObject().gameObject.AddComponent<Timer>();
			addChild(DimissTime,true);
			DimissTime.init((int)TimerEvent.TYPE.LOOP_TIMES, 1.3f, 1, null);
		}
		
		ImageText text = stage.GetInstantiateObject("Font") as ImageText;
		Text.addChild(text,true);
		text.Init(fontName,txtstr,Para);
		float tmp_width = text.FontWidth;
		// The center art is 10 units wide, so text 120 wide gives scaleX 12, and each cap moves 60
		// + 12.5 = 72.5 outward.
		centerObj.scaleX = tmp_width/center_width;
		
		leftObj.x = leftObj.x-tmp_width/2-left_width/2;
		rightObj.x = rightObj.x+tmp_width/2+right_width/2;
		
		base.Init(WindowId);
	}
	
	protected void WindowsIn(){
		DimissTime.addEventListener(TimerEvent.TIMER_COMPLETE,WaitDissComplete);
		DimissTime.start();
	}
	
	public void WaitDissComplete(){
		DimissTime.removeEventListener(TimerEvent.TIMER_COMPLETE,WaitDissComplete);
		HideWindow("test");
	}
	
	protected void WindowsOut(string Type){
		Dispose();
	}
	
	public void Dispose(){
		DimissTime.Dispose();
		DimissTime = null;
		base.Dispose();
		GameObject.Destroy(gameObject);
	}
	
	private void OnDestroy(){
		if(!deleted){
			Dispose();
		}
	}
	
}}
