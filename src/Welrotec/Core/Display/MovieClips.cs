/*
 * Switches among a set of child clips as if each were one frame. Init instantiates every prefab in
 * movieClips_link as a hidden child and names its frame after the prefab, and gotoAndStop shows
 * exactly one of them. A shown MovieClip is stopped when left and replayed from its start when
 * entered. Init must run before any goto call, since it creates the lists these use; the play,
 * stop, frame-step and gotoAndPlay members do nothing.
 */
using System;
using UnityEngine;
using System.Collections;


namespace Welrotec.Core.Display
{
	public class MovieClips : DisplayObjectContainer
	{
		public Sprite[] movieClips_link;//Bitmap clips
		protected ArrayList moviesArr;
		private Sprite _currentClip;
		private Hashtable _frameNames;//给某一帧加上一个别名便于操作
		/// <summary>
		/// -1 means no clip has been shown yet.
		/// </summary>
		private int _movie_currentFrame = -1;
		private int _movie_totalframes = 10;
		
		public MovieClips ()
		{

		}
		
		public int currentFrame {
			get {
				return _movie_currentFrame;
			}
		}
		
		public int totalFrames{
			get{return _movie_totalframes;}
		}
		
		public void Init(Boolean add = true)
		{
			_movie_totalframes =  movieClips_link.Length;
			moviesArr = new ArrayList();
			_frameNames = new Hashtable();
			if(add)
				addMovies();
		}
		
		protected void addMovies()
		{
			for(int i=0;i<movieClips_link.Length;i++)
			{
				DisplayObject movie = UnityEngine.Object.Instantiate(movieClips_link[i]) as DisplayObject;
				this.addChild(movie);
				movie.visible = false;
				moviesArr.Add(movie);
				// Frame i+1 is named after its prefab; when two prefabs share a name, the later
				// frame keeps it.
				setFrameName(i+1, movieClips_link[i].name);
			}
		}
		
		public void setFrameName(int frame, string Name)
		{
			// Re-registering a name moves it to the new frame.
			if(_frameNames.ContainsKey(Name))
			{
				_frameNames.Remove(Name);
			}
			_frameNames.Add(Name, frame);
		}
		
		public Sprite currentClip{
			get{return _currentClip;}
		}
		//播放
		public void play(){}
		//停止
		public void stop(){}
		//上一帧
		public void prevFrame(){}
		//下一帧
		public void nextFrame(){}
		//跳到某帧停止
		public void gotoAndStop(int frame)
		{
			if (frame <= _movie_totalframes && frame>0)
			{
				// Asking for the frame already shown does nothing, so its MovieClip is not
				// restarted.
				if( _movie_currentFrame != frame)
				{
					setCurrentFrame(frame);
				}
			}
			else
			{
				Debug.Log("Error===frame>totalFrames");
			}
		}
		public void gotoAndStop(string frameName)
		{
			// The name must be registered: the Hashtable returns null for an unknown key, and
			// unboxing that to int throws.
			int frame = (int)_frameNames[frameName];
			gotoAndStop(frame);
		}
		public void gotoAndPlay(int frame){}
		public void gotoAndPlay(string frameName){}
		//设置当前帧
		private void setCurrentFrame(int frame)
		{
			if(_currentClip!=null)
			{
				if(_currentClip is MovieClip)
				{
					(_currentClip as MovieClip).stop();
				}
				_currentClip.visible = false;
			}
			_movie_currentFrame = frame;
			// Frames count from 1, so frame n is element n-1 of moviesArr.
			_currentClip = (Sprite)moviesArr[_movie_currentFrame-1];
			
			_currentClip.visible = true;
			if(_currentClip is MovieClip)
			{
				(_currentClip as MovieClip).playFromBegin();
			}
		}
		//释放资源
		public new void Dispose ()
		{
			base.Dispose ();
			UnityEngine.Object.Destroy (this.gameObject);
		}
		private void OnDestroy ()
		{
			if (!this.deleted)
				Dispose ();
		}
	
	}
}
