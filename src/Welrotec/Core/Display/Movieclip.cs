/*
 * Plays frame animations driven by the ENTER_FRAME event. One init form treats the texture as a
 * sprite sheet of rows by columns and moves the texture offset each frame; the other only counts
 * frames. enterFrame waits out an optional delay, then steps one frame forward or backward per
 * speed interval, and at the end loops, disposes itself or dispatches MOVIE_COMPLETED. Every frame
 * change goes through setCurrentFrame, which sends any script message registered for that frame
 * and removes the ENTER_FRAME listener when told to stop there. The goto, play and stopAtFrame
 * methods only set the frame, direction and stop frame and add or remove that listener.
 */
using System;
using System.Collections;
using UnityEngine;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;
using Event = Welrotec.Core.Events.Event;


namespace Welrotec.Core.Display
{
	//movieclip播放类
	public class MovieClip : Sprite
	{
		
		/// <summary>
		/// Event name dispatched when a non-looping play reaches its last frame.
		/// </summary>
		public static string MOVIE_COMPLETED = "movie_completed";
		/// <summary>
		/// Frames count from 1; in forward play 0 means nothing shown yet, and the first tick moves
		/// to frame 1 (in reverse play totalFrames+1, and the first tick shows totalFrames).
		/// </summary>
		private int _movie_currentFrame = 0;
		private int _movie_totalrow = 2;
		private int _movie_totalcol = 5;
		/// <summary>
		/// Frame at which playback halts; -1 matches no frame.
		/// </summary>
		private int _movie_stopframe = -1;
		private int _movie_totalframes = 10;
		private float _movie_percentrow = 1.0f;
		private float _movie_percentcol = 1.0f;
		/// <summary>
		/// Seconds between frame steps.
		/// </summary>
		private float _movie_speed = 0.02f;//播放速度
		private bool _movie_isreverse = false; //反向播放
		private bool _movie_hadmovie = false;//是否剪影
		private bool _movie_end = false;//播放结束
		private bool _movie_destroyself = false;//播放结束自动析构
		private bool _movie_animloop = false;//循环播放
		/// <summary>
		/// Payload for MOVIE_COMPLETED; when null the event is sent without data.
		/// </summary>
		private object _moviecompletedata; //完成数据
		/// <summary>
		/// Time after which the next step may happen; while a delay runs it holds the delay's start
		/// time instead.
		/// </summary>
		private float _movie_nexttime;//下一帧的时间
		private float _movie_delay;//延时播放


		private GameObject _movie_handle_target;
		public GameObject movie_handle_target {
			set {
				_movie_handle_target = value;
			}
		}
		/// <summary>
		/// Maps frame numbers to method names sent as messages when that frame is shown.
		/// </summary>
		private DynamicObject frameScript;//某一帧的执行方法
		/// <summary>
		/// Maps names to frame numbers for the string overloads of gotoAndStop and gotoAndPlay.
		/// </summary>
		private DynamicObject frameNames;//给某一帧加上一个别名便于操作
		
		public MovieClip ()
		{
		}

		public int currentFrame {
			get {
				return _movie_currentFrame;
			}
		}
		public int totalFrames {
			get {
				return _movie_totalframes;
			}
		}
		public Boolean hadMovie() {
			return _movie_hadmovie;
		}
		
		public void addScriptAtFrame(int frameNum, string callHandleName) {
			if (frameScript == null) {
				frameScript = new DynamicObject();
			}
			frameScript.Add(frameNum, callHandleName);
		}
		public void AddFrameNameAtFrame(string frameName, int frameNum) {
			if (frameNames == null) {
				frameNames = new DynamicObject();
			}
			frameNames.Add(frameName, frameNum);
		}
		
		/// <summary>
		/// 自定义剪影播放
		/// </summary>
		/// <param name="trow">行</param>
		/// <param name="tcol">列</param>
		/// <param name="dSelf">播放完毕是否销毁自身</param>
		/// <param name="loop">是否循环播放</param>
		/// <param name="Para">
		/// start 是否自动开启播放
		/// reverse 是否反向播放
		/// speed 播放速度
		/// delay 延时播放
		/// _moviecompletedata 完成播放返回的值
		/// movie_handle_target 每一帧调用的叶子
		public void init(int trow, int tcol, Boolean dSelf = false, Boolean loop = false,Hashtable Para = null)
		{
			_movie_hadmovie = true;
			_movie_animloop = loop;
			_movie_destroyself = dSelf;
			_movie_totalrow = trow;
			_movie_totalcol = tcol;
			// Example: trow 2 and tcol 5 give 10 frames, each cell 0.2 of the texture wide and 0.5
			// high.
			_movie_totalframes = _movie_totalrow*_movie_totalcol;
			_movie_percentcol = 1.0f/_movie_totalcol;
			_movie_percentrow = 1.0f/_movie_totalrow;
			// Values are unboxed directly, so speed and delay must be boxed floats, reverse and
			// start booleans, and movie_handle_target a GameObject.
			if(Para!=null)
			{
			if(Para.ContainsKey("speed"))
			{
				_movie_speed = (float)Para["speed"];
			}
			if(Para.ContainsKey("delay"))
			{
				_movie_delay = (float)Para["delay"];
				// A nonzero delay hides the clip until enterFrame has waited it out.
				if(_movie_delay!=0)
					visible = false;
			}
			if(Para.ContainsKey("reverse"))
			{
				_movie_isreverse = (Boolean)Para["reverse"];
			}
			if(Para.ContainsKey("_moviecompletedata"))
			{
				_moviecompletedata = Para["_moviecompletedata"];
			}
			if(Para.ContainsKey("movie_handle_target"))
			{
				_movie_handle_target = (GameObject)Para["movie_handle_target"];
			}
			}
			if(!_movie_isreverse)
				_movie_currentFrame=0;
			else
				_movie_currentFrame=_movie_totalframes+1;
			// The scale shows exactly one cell of the sheet; setCurrentFrame moves the offset to
			// pick which.
			this.renderer.material.mainTextureScale = new Vector2(_movie_percentcol,_movie_percentrow);
			// Without start set to true nothing plays until play, gotoAndPlay or another method
			// adds the listener.
			if(Para!=null&&Para.ContainsKey("start")&&(Boolean)Para["start"])
				this.addEventListener(Event.ENTER_FRAME, enterFrame);
		}
		
		
		/// <summary>
		/// 自定义剪影播放
		/// </summary>
		/// <param name="totalframe">总帧数</param>
		/// <param name="dSelf">播放完毕是否销毁自身</param>
		/// <param name="loop">是否循环播放</param>
		/// <param name="Para">
		/// start 是否自动开启播放
		/// speed 播放速度
		/// delay 延时播放
		/// _moviecompletedata 完成播放返回的值
		/// movie_handle_target 每一帧调用的叶子
		public void init(int totalframe, Boolean dSelf = false, Boolean loop = false,Hashtable Para = null)
		{
			// Frame-count form: the texture is never touched, only frame scripts and events run,
			// and reverse is not read from Para, so the direction keeps its current value.
			_movie_hadmovie = false;
			_movie_animloop = loop;
			_movie_destroyself = dSelf;
			_movie_totalframes = totalframe;
			// This only logs; both flags stay set, and loop wins because the completion branches
			// run only when looping is off.
			if(dSelf&&loop)
			{
				Debug.Log("error===para loop first the dSelf if loop==true dSelf must set false or if dSelf==true loop must set false");
			}
			if(Para!=null)
			{
			if(Para.ContainsKey("speed"))
			{
				_movie_speed = (float)Para["speed"];
			}
			if(Para.ContainsKey("delay"))
			{
				_movie_delay = (float)Para["delay"];
				if(_movie_delay!=0)
					visible = false;
			}
			if(Para.ContainsKey("_moviecompletedata"))
			{
				_moviecompletedata = Para["_moviecompletedata"];
			}
			if(Para.ContainsKey("movie_handle_target"))
			{
				_movie_handle_target = (GameObject)Para["movie_handle_target"];
			}
			}
			if(!_movie_isreverse)
				_movie_currentFrame=0;
			else
				_movie_currentFrame=_movie_totalframes+1;
			if(Para!=null&&Para.ContainsKey("start")&&(Boolean)Para["start"])
				this.addEventListener(Event.ENTER_FRAME, enterFrame);
		}
		public void enterFrame()
		{
			// The first tick only records the start time; later ticks return until more than delay
			// seconds have passed, then clear the delay, reset the timer to 0 and show the clip so
			// the same tick goes on to play.
			if(_movie_delay>0)
			{
				if( _movie_nexttime==0)
				{
					_movie_nexttime = Time.time;
					return;
				}
				else
				{
					if(Time.time - _movie_nexttime > _movie_delay)
					{
						_movie_nexttime = 0;
						_movie_delay = 0;
						visible = true;
					}
					else
					{return;}
				}		
			}	
			// _movie_end blocks further steps after a non-looping finish until a goto or play
			// method clears it; the listener itself stays registered.
			if (Time.time > _movie_nexttime&&!_movie_end)
			{
				if(!_movie_isreverse)
				{
					// Example with 10 frames at speed 0.02: ticks show frames 1 to 10 at least
					// 0.02 s apart, and without looping play ends in the same tick that shows
					// frame 10.
					if(_movie_currentFrame+1 <= _movie_totalframes)
					{
						_movie_currentFrame++;
						// Reaching the stop frame removes the listener inside setCurrentFrame, so
						// playback halts after showing it.
						setCurrentFrame(_movie_currentFrame, _movie_currentFrame==_movie_stopframe);
						_movie_nexttime = Time.time+_movie_speed;
						
						if(_movie_currentFrame == _movie_totalframes&&!_movie_animloop)
						{
							_movie_end = true;
							if(_movie_destroyself)
							{
								this.Dispose();
							}
							else
							{	
								if(_moviecompletedata!=null)
									dispatch(MOVIE_COMPLETED,new EventData(_moviecompletedata));
								else
									dispatch(MOVIE_COMPLETED);
							}
						}
					}
					else if(_movie_currentFrame == _movie_totalframes)
					{
						if(_movie_animloop)
						{
							_movie_currentFrame = 1;
							setCurrentFrame(_movie_currentFrame, false);
							_movie_nexttime = Time.time+_movie_speed;
						}
						else
						{
							_movie_end = true;
							if(_movie_destroyself)
							{
								this.Dispose();
							}
							else
							{	
								if(_moviecompletedata!=null)
									dispatch(MOVIE_COMPLETED,new EventData(_moviecompletedata));
								else
									dispatch(MOVIE_COMPLETED);
							}
						}
					}
				}
				else
				{
					// Reverse play mirrors forward play, stepping down to frame 1 and looping back
					// to totalFrames.
					if(_movie_currentFrame-1 >= 1)
					{
						_movie_currentFrame--;
						setCurrentFrame(_movie_currentFrame, _movie_currentFrame==_movie_stopframe);
						_movie_nexttime = Time.time+_movie_speed;
						
						if(_movie_currentFrame <= 1&&!_movie_animloop)
						{
							_movie_end = true;
							if(_movie_destroyself)
							{
								this.Dispose();
							}
							else
							{	
								if(_moviecompletedata!=null)
									dispatch(MOVIE_COMPLETED,new EventData(_moviecompletedata));
								else
									dispatch(MOVIE_COMPLETED);
							}
						}
					}
					else if(_movie_currentFrame <= 1)
					{
						if(_movie_animloop)
						{
							_movie_currentFrame = totalFrames;
							setCurrentFrame(_movie_currentFrame, false);
							_movie_nexttime = Time.time+_movie_speed;
						}
						else
						{
							_movie_end = true;
							if(_movie_destroyself)
							{
								this.Dispose();
							}
							else
							{	
								if(_moviecompletedata!=null)
									dispatch(MOVIE_COMPLETED,new EventData(_moviecompletedata));
								else
									dispatch(MOVIE_COMPLETED);
							}
						}
					}
				}
			}
			
		}
		
		private void setCurrentFrame(int frame, Boolean atStopFrame)
		{	
			// Frame scripts run on every frame change, including goto calls, not only during play.
			_movie_currentFrame = frame;
			if (frameScript!=null) {
				int position = frameScript.ContainsKey(_movie_currentFrame);
				if (position != -1) {
					// The message goes to movie_handle_target when one is set, otherwise to the
					// parent's game object.
					if(_movie_handle_target!=null)
					{
						_movie_handle_target.SendMessage((string)frameScript[position]);
					}
					else
					{
						this.parent.gameObject.SendMessage((string)frameScript[position]);
					}
				}
			}
			if(_movie_hadmovie)
			{
				// Example with 2 rows and 5 columns, frame 7: row 6/5 = 1, column 6%5 = 1, so the
				// offset is (0.2, 0.5).
				int row = (frame-1)/_movie_totalcol;
				int col = (frame-1)%_movie_totalcol;
				this.renderer.material.mainTextureOffset = new Vector2(_movie_percentcol*col,_movie_percentrow*row);
			}
			if(atStopFrame)
				this.removeEventListener(Event.ENTER_FRAME, enterFrame);
		}
		//跳转到某一帧
		public void gotoAndStop(int frame)
		{
			// Accepts 1 to totalFrames and clears the end flag so a later play can resume.
			if (frame <= _movie_totalframes&& frame>0)
			{
				_movie_end = false;
				// Already on this frame: it only stops, so the frame script is not sent again.
				if( _movie_currentFrame == frame)
				{
					//如果是当前播放的帧那么走到停止指令上
					stop();
				}
				else
				{
					setCurrentFrame(frame, true);
				}
			}
			else
			{
				Debug.Log("Error===frame>totalFrames");
			}
		}
		//跳转到给某一帧加了别名的那个位置
		public void gotoAndStop(string Name)
		{
			// Without a name map, or with an unknown name, nothing happens.
			if(frameNames!=null)
			{
				int index = frameNames.ContainsKey(Name);
				if(index!=-1)
				{
					gotoAndStop((int)frameNames[index]);
				}
			}
		}
		//跳转到某一帧并且播放下去
		public void gotoAndPlay(int frame)
		{
			// Shows the frame and runs its script at once, then ticks continue from there in the
			// current direction.
			if (frame <= _movie_totalframes)
			{
				_movie_currentFrame = frame;
				setCurrentFrame(frame,false);
				_movie_end = false;
				this.addEventListener(Event.ENTER_FRAME, enterFrame);
			}
		}
		//跳转到某一帧并且播放下去
		public void gotoAndPlay(string Name)
		{
			if(frameNames!=null)
			{
				int index = frameNames.ContainsKey(Name);
				if(index!=-1)
				{
					gotoAndPlay((int)frameNames[index]);
				}
			}
		}
		//下一帧停止
		public void nextFrame()
		{
			// Wraps from the last frame to frame 1.
			if(_movie_currentFrame+1 <= _movie_totalframes)
			{
				gotoAndStop(_movie_currentFrame+1);
			}
			else
			{
				gotoAndStop(1);
			}
		}
		//上一帧停止
		public void prevFrame()
		{
			// Wraps from frame 1 to the last frame.
			if(_movie_currentFrame-1 > 0)
			{
				gotoAndStop(_movie_currentFrame-1);
			}
			else
			{
				gotoAndStop(_movie_totalframes);
			}
		}
		//从当前帧继续播放
		public void play()
		{
			// Does nothing when the last frame is already showing.
			if (_movie_currentFrame+1 <= _movie_totalframes)
			{
				_movie_end = false;
				this.addEventListener(Event.ENTER_FRAME, enterFrame);
			}
		}
		//从头开始播放
		public void playFromBegin()
		{
			// Forward play restarts by showing frame 1 at once, unlike init, which leaves the
			// counter at 0.
			if(_movie_isreverse)
			{
				_movie_currentFrame = _movie_totalframes;
			}
			else
			{
				_movie_currentFrame = 1;//还原播放位置
			}
			setCurrentFrame(_movie_currentFrame, false);
			_movie_end = false;
			this.addEventListener(Event.ENTER_FRAME, enterFrame);
		}
		//停止播放
		public void stop()
		{
			this.removeEventListener(Event.ENTER_FRAME, enterFrame);
		}
		//正向播放并停止在某一帧上
		public void playAndStopAtFrame(int frame)
		{
			// Plays forward from the current frame until the given frame has been shown.
			if (frame>0 && frame <= totalFrames)
			{
				_movie_isreverse = false;
				_movie_stopframe = frame;
				addEventListener(Event.ENTER_FRAME, enterFrame);
			}
		}
		//正向播放并停止在到某一帧上
		//@param from:开始帧 @param to:停止帧
		public void playAndStopAtFrame(int from, int to)
		{
			_movie_isreverse = false;
			// Example from 3 to 7: the counter is set to 2, so the first tick shows 3 and playback
			// stops after 7.
			_movie_currentFrame = from-1;
			_movie_stopframe = to;
			this.addEventListener(Event.ENTER_FRAME, enterFrame);			
		}
		//反向播放并停止在某一帧上
		public void backAndStopAtFrame(int frame)
		{
			if(frame>0 && frame <= totalFrames)
			{
				_movie_isreverse = true;
				_movie_stopframe = frame;
				addEventListener(Event.ENTER_FRAME, enterFrame);
			}
		}
		//反向播放到指定帧停止return
		public void backAndStopAtFrame(int from, int to)
		{
			_movie_isreverse = true;
			// Example from 8 to 2: the counter is set to 9, so ticks show 8 down to 2; the clamp
			// keeps the counter within totalFrames+1.
			_movie_currentFrame = from+1;
			if(_movie_currentFrame > _movie_totalframes+1)
			{
				_movie_currentFrame = _movie_totalframes+1;
			}
			_movie_stopframe = to;
			this.addEventListener(Event.ENTER_FRAME, enterFrame);
		}
		public new void Dispose ()
		{
			// References and listeners are dropped before base.Dispose runs and the object is
			// destroyed.
			frameScript = null;
			frameNames = null;
			_movie_handle_target = null;
			this.clearEvents();
			base.Dispose ();
			UnityEngine.Object.Destroy (this.gameObject);
		}			
		private void OnDestroy()
		{
			if (!this.deleted)
				Dispose();
		}
	}
	
}
