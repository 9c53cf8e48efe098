/*
 * Bobs a display object up and down around its starting local y in four timed phases: rise,
 * return, fall, return. Init reads distances and durations, RunAnim subscribes UpdateAnim to
 * ENTER_FRAME, and StopAnim unsubscribes and puts the object back at its starting y. With RanPos
 * set to 1, each new loop picks fresh distances around the configured ones.
 */
using UnityEngine;
using System.Collections;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Display.Anim{
	public class AnimUpDown : BaseAnim {
		
		private float UpDis = 0.08f;		//上下浮动的距离
		private float DownDis = 0.08f;		//上下浮动的距离
		private float UpTime = 0.8f;		//向上的时间
		private float DownTime = 0.8f;		//向下的时间
		private float Source_Loc_Y = 0f;	//初始状态的Y轴生标
		private float CenterPaused = 0f;			//上下浮动停顿的中间片段比例
		
		private int RanPos = 0;			//是否随机
		private float S_UpDis = 0f;		//上下浮动的距离
		private float S_DownDis = 0f;		//上下浮动的距离
		
		
		public void Init(Hashtable Para)
		{
			if(isInit) return;			//已经初始化,直接退出
			base.Init(Para);
			SetFrameTime(0.008f);
			// Only y is driven; x and z are read back from the transform every frame, so other
			// code can still move the object sideways.
			Source_Loc_Y = base.transform.localPosition.y;
			// Keys are tested with ContainsKey, so a key that is present must hold a boxed value
			// of the cast type.
			if(Para.ContainsKey("CenterPaused"))
			{
				CenterPaused = (float)Para["CenterPaused"];
			}
			if(Para.ContainsKey("RanPos"))
			{
				RanPos = (int)Para["RanPos"];
			}
			if(Para.ContainsKey("UpDis"))
			{
				UpDis = (float)Para["UpDis"];
			}
			if(Para.ContainsKey("DownDis"))
			{
				DownDis = (float)Para["DownDis"];
			}
			if(Para.ContainsKey("UpTime"))
			{
				UpTime = (float)Para["UpTime"];
			}
			if(Para.ContainsKey("DownTime"))
			{
				DownTime = (float)Para["DownTime"];
			}
			
			// The configured distances are kept as the base that the random variation is applied
			// to.
			if(RanPos==1){
				S_UpDis = UpDis;
				S_DownDis = DownDis;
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
					// With the defaults, phase 0 rises 0.08 over 0.8 s, phase 1 returns, phase 2
					// falls 0.08 over 0.8 s and phase 3 returns, so one cycle takes about 3.2 s.
					switch(AnimDirect)
					{
						case 0:
							if(elapsed>UpTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
							}else{
								float ix = elapsed/UpTime;
								base.transform.localPosition = new Vector3(base.transform.localPosition.x,Source_Loc_Y+UpDis*ix,base.transform.localPosition.z);
							}
							break;
						case 1:
							if(elapsed>UpTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
							}else{
								float ix = elapsed/UpTime;
								base.transform.localPosition = new Vector3(base.transform.localPosition.x,Source_Loc_Y+UpDis - UpDis*ix,base.transform.localPosition.z);
							}
							break;
						case 2:
							if(elapsed>DownTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
							}else{
								float ix = elapsed/DownTime;
								base.transform.localPosition = new Vector3(base.transform.localPosition.x,Source_Loc_Y-DownDis*ix,base.transform.localPosition.z);
							}
							break;
						case 3:
							if(elapsed>DownTime)
							{
								AnimDirect++;
								AnimDirect = AnimDirect%4;
								startTime = 0;
								if(!isLoop)
								{
									StopAnim();		//动画如果不循环播放,则直接退出
								}else{
									// The object is set exactly to its start y before the next
									// cycle.
									base.transform.localPosition = new Vector3(base.transform.localPosition.x,Source_Loc_Y,base.transform.localPosition.z);
									// Each new distance lies within half the base either way: a
									// base of 0.08 gives a value between 0.04 and 0.12.
									if(RanPos==1){
										UpDis = S_UpDis + Random.Range(-S_UpDis/2,S_UpDis/2);
										DownDis = S_DownDis + Random.Range(-S_DownDis/2,S_DownDis/2);
									}
								}
							}else{
								float ix = elapsed/DownTime;
								base.transform.localPosition = new Vector3(base.transform.localPosition.x,Source_Loc_Y-DownDis + DownDis*ix,base.transform.localPosition.z);
							}
							break;
						default:
							break;
					}
				}
			}
		}
		
		//动画停止,释放所以资源
		protected void StopAnim()
		{
			removeEventListener(Event.ENTER_FRAME,UpdateAnim);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x,Source_Loc_Y,base.transform.localPosition.z);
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
