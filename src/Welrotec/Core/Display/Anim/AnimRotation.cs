/*
 * Spins a display object around z by a fixed step each frame. Init records the starting angle and
 * reads the step and direction, RunAnim subscribes UpdateAnim to ENTER_FRAME, and StopAnim
 * unsubscribes and restores the starting angle.
 */
using UnityEngine;
using System.Collections;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Display.Anim
{
	public class AnimRotation : BaseAnim {
		private float Source_Rotation_z;		//初始状态的旋转角度
		private float Current_Rotation_z;		//当前状态的旋转角度
		private float Add_Rotation_z = 1.0f;		//设置每次递增旋转角度
		private bool ReverseRotation = true;		//动画旋转方向是否反向
		private int ReverseValue = -1;		//反向使用的变量
		
		public void Init(Hashtable Para)
		{
			if(isInit) return;
			base.Init(Para);
			SetFrameTime(0.008f);
			Source_Rotation_z = Current_Rotation_z = base.transform.eulerAngles.z;
			if(Para["Add_Rotation_z"]!=null)
			{
				// The step must be supplied as a boxed int because of the int cast; it defaults to
				// 1 degree per frame, so a full turn takes 360 frames.
				Add_Rotation_z = (int)Para["Add_Rotation_z"];
			}
			if(Para["ReverseRotation"]!=null)
			{
				ReverseRotation = (bool)Para["ReverseRotation"];
			}
			// ReverseRotation true gives a multiplier of 1 and false gives -1; the multiplier is
			// applied to the angle each frame.
			if(ReverseRotation)
			{
				ReverseValue = 1;
			}else{
				ReverseValue = -1;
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
			isRunAnim = true;
			startTime = Time.time;
			addEventListener(Event.ENTER_FRAME,UpdateAnim);
		}
		
		public void UpdateAnim()
		{
			// A zero startTime means timing is to restart, so this frame only records the time.
			// After the one-off AnimDelay has passed it is cleared and timing restarts.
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
					Current_Rotation_z = Current_Rotation_z + Add_Rotation_z;
					// The x and y angles are reset to 0 every frame; only z is driven.
					base.transform.eulerAngles = new Vector3(0,0,ReverseValue * Current_Rotation_z);
					// After a full turn a non-looping animation stops and resets to the starting
					// angle, while a looping one restarts the count from 0.
					if(Mathf.Abs(Current_Rotation_z) >= 360)
					{
						if(!isLoop)
						{
							StopAnim();
						}else{
							Current_Rotation_z = 0;
						}
					}
				}
			}
		}
		
		public void StopAnim()
		{
			removeEventListener(Event.ENTER_FRAME,UpdateAnim);
			base.transform.eulerAngles = new Vector3(0,0,Source_Rotation_z);
			Current_Rotation_z = 0;
			isRunAnim = false;
			startTime = 0;
		}
		
		protected void PauseAnim()
		{
			
		}
		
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
