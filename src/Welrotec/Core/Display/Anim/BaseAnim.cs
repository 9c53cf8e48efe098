/*
 * Shared base for the frame-driven animations. It keeps the phase index, the phase start time, a
 * one-off start delay and the running, paused, loop, initialized and auto-start flags. Subclasses
 * call Init first to reset this state, then read their own settings; the empty Run, Update, Stop,
 * Pause and Resume methods are hidden by subclass versions.
 */
using UnityEngine;
using System.Collections;

namespace Welrotec.Core.Display.Anim{
	//基本动画效果类
	//可以执行基于多帧(一般超过3个属性)的动画效果
	//也可以执行基于几帧属性的动画效果
	public class BaseAnim : DisplayObjectContainer {
		
		protected int AnimDirect = 0;				//动画进行方向
		protected float startTime = 0f;					//计算动画变化时间
		protected float AnimDelay = 0f;				//每次动画前的延时时间
		private bool _isRunAnim = false;				//是否在进行动画效果
		private bool _isPause = false;					//是否暂停动画效果
		private bool _isLoop = false;					//是否循环动画效果
		private bool _isInit = false;					//是否已经允许初始化
		private bool _autoStart = false;				//是否直接启动动画
		

		public bool autoStart{
			get{
				return _autoStart;
			}
			set{
				_autoStart = value;
			}
		}

		
		public bool isRunAnim{
			get{
				return _isRunAnim;
			}
			set{
				_isRunAnim = value;
			}
		}
		
		public bool isPause{
			get{
				return _isPause;
			}
		}
		
		public bool isLoop{
			get{
				return _isLoop;
			}
			set{
				_isLoop = value;
			}
		}
		
		protected void Init(Hashtable Para)
		{
			AnimDirect = 0;
			startTime = 0f;
			AnimDelay = 0f;
			_isRunAnim = false;
			_isPause = false;
			_isLoop = false;
			// isInit is set first, so a subclass Init returns early on any later call and its
			// settings are read only once.
			isInit = true;
			// A Hashtable indexer gives null for a missing key, so each setting left out keeps the
			// value reset above.
			if(Para["isLoop"]!=null)
			{
				isLoop = (bool)Para["isLoop"];
			}
			if(Para["AnimDelay"]!=null)
			{
				AnimDelay = (float)Para["AnimDelay"];
			}
			if(Para["autoStart"]!=null)
			{
				autoStart = (bool)Para["autoStart"];
			}
		}
		
		public bool isInit{
			get{
				return _isInit;
			}
			set{
				_isInit = value;
			}
		}
		
		
		public void SetFrameTime(float DelayTime)
		{
			framespeed = DelayTime;
		}
		
		protected void RunAnim()
		{
			
		}
		
		protected void UpdateAnim()
		{

		}
		
		protected void StopAnim()
		{
			
		}
		
		protected void PauseAnim()
		{
			
		}
		
		protected void ResumeAnim()
		{
			
		}
		
		
		/// <summary>
		/// Runs the container's Dispose and then destroys the GameObject; OnDestroy calls it only
		/// while deleted is false.
		/// </summary>
		public new void Dispose(){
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
