/*
 * Pulses a display object's local scale in four timed phases: grow, return, shrink, return. Init
 * reads sizes and durations, RunAnim subscribes UpdateAnim to ENTER_FRAME, and StopAnim
 * unsubscribes and restores the original uniform scale.
 */
using UnityEngine;
using System.Collections;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Display.Anim{
	public class AnimScale : BaseAnim {
		
		private float Source_Loc_Scale = 0f;	//初始缩放的大小
		private float ScaleBig = 0.05f;			//放大的倍数
		private float ScaleSmall = 0.22f;		//缩小的倍数
		private float ToBigTime = 0.2f;		//放大时间
		private float ToSmallTime = 0.5f;		//缩小时间
		
		
		public void Init(Hashtable Para)
		{
			if(isInit) return;			//已经初始化,直接退出
			base.Init(Para);
			SetFrameTime(0.008f);
			// Only the x scale is read, and it is applied to both x and y, so the pulse is uniform
			// even if the object started with unequal scales.
			Source_Loc_Scale = base.transform.localScale.x;
			if(Para["ScaleBig"] != null)
			{
				ScaleBig = (float)Para["ScaleBig"];
			}
			if(Para["ScaleSmall"] != null)
			{
				ScaleSmall = (float)Para["ScaleSmall"];
			}
			if(Para["ToBigTime"] != null)
			{
				ToBigTime = (float)Para["ToBigTime"];
			}
			if(Para["ToSmallTime"] != null)
			{
				ToSmallTime = (float)Para["ToSmallTime"];
			}
			if(autoStart)
			{
				RunAnim(true);
			}			
		}
		
		public void RunAnim(bool restart = true)
		{
			if(!isInit) Init(new Hashtable());
			if(isRunAnim)
			{
				if(!restart) return;
				StopAnim();
			}
			isRunAnim = true;				//开始动画效果
			startTime = Time.time;				//记录动画效果开始时间
			addEventListener(Event.ENTER_FRAME,UpdateAnim);
		}
		
		
		protected void UpdateAnim()
		{
			// A zero startTime marks the start of a new phase, so this frame only records the
			// time. The one-off AnimDelay is cleared once it has passed.
			if(startTime == 0)
			{
				startTime = Time.time;
			}else{
				float elapsed = Time.time - startTime;
				if(AnimDelay>0)
				{
					if(elapsed>AnimDelay)
					{
						AnimDelay = 0;
						startTime = 0;
					}
				}else{
					// With a source of 1, ScaleBig 0.08, ScaleSmall 0.12 and the default times,
					// phases 0 and 1 take 0.2 s each (1 to 1.08 to 1) and phases 2 and 3 take 0.5
					// s each (1 to 0.88 to 1), so one cycle lasts about 1.4 s.
					switch(AnimDirect)
					{
						case 0:
							if(elapsed>ToBigTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
							}else{
								float ix = elapsed/ToBigTime;
								base.transform.localScale = new Vector3(Source_Loc_Scale + ScaleBig*ix,Source_Loc_Scale + ScaleBig*ix,0);
							}
							break;
						case 1:
							if(elapsed>ToBigTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
							}else{
								float ix = elapsed/ToBigTime;
								base.transform.localScale = new Vector3(Source_Loc_Scale+ScaleBig - ScaleBig*ix,Source_Loc_Scale+ScaleBig - ScaleBig*ix,0);
							}
							break;
						case 2:
							if(elapsed>ToSmallTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
							}else{
								float ix = elapsed/ToSmallTime;
								base.transform.localScale = new Vector3(Source_Loc_Scale - ScaleSmall*ix,Source_Loc_Scale - ScaleSmall*ix,0);
							}
							break;
						case 3:
							if(elapsed>ToSmallTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
								// AnimDirect has already wrapped back to 0 here, so a looping
								// animation simply starts the next cycle.
								if(!isLoop)
								{
									StopAnim();		//动画如果不循环播放,则直接退出
								}
							}else{
								float ix = elapsed/ToSmallTime;
								base.transform.localScale = new Vector3(Source_Loc_Scale - ScaleSmall+ScaleSmall*ix,Source_Loc_Scale - ScaleSmall+ScaleSmall*ix,0);
							}
							break;
						default:
							break;
					}
				}
			}
		}
		
		//动画停止,释放所以资源
		public void StopAnim()
		{
			// Without this guard, stopping before Init would apply a scale of 0 from
			// Source_Loc_Scale.
			if(!isInit) return;
			removeEventListener(Event.ENTER_FRAME,UpdateAnim);
			base.transform.localScale = new Vector3(Source_Loc_Scale,Source_Loc_Scale,1);
			isRunAnim = false;
			AnimDirect = 0;
			startTime = 0;
		}
		
		//动画暂停
		protected void PauseAnim()
		{
			
		}
		
		//动画继续
		protected void ResumeAnim()
		{
			
		}
		
		
		public new void Dispose(){
			removeEventListener(Event.ENTER_FRAME,UpdateAnim);
			base.Dispose();
			GameObject.Destroy(gameObject);
		}
		
		void OnDestroy(){
			if( ! deleted){
				Dispose();
			}
		}
	}	
}
