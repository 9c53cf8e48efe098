/*
 * Lock graphic whose MoveLock animation floats it up and down in a loop once Init runs.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Display.Anim;

public class LevelLock : DisplayObject {
	
	/// <summary>
	/// 向上向下浮动
	/// </summary>
	public AnimUpDown MoveLock;
	
	public LevelLock ()
	{
	}
	
	public void Init ()
	{
		Hashtable param = new Hashtable ();
		param.Add ("isLoop", true);
		param.Add ("autoStart", true);
		MoveLock.Init (param);
	}
}
