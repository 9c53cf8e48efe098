/*
 * Level-point container holding a looping rotation animation in the child light, which can be
 * hidden or popped back in with a scale tween.
 */
using UnityEngine;
using System;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Display.Anim;

/// <summary>
/// LevelIcon关卡点
/// </summary>
public class LevelIcon : DisplayObjectContainer {
	
	private float _before_x;
	
	/// <summary>
	/// 可动态屏幕位置
	/// </summary>
	public float beforeX {
		get {
			return _before_x;
		}
		set {
			_before_x = value;
		}
	}
	
	public AnimRotation light;

	public LevelIcon ()
	{
	}
	
	public void Init ()
	{
		// light must already be assigned before Init, since it is added as a child and started
		// here.
		addChild (light, false);
		Hashtable param = new Hashtable ();
		param.Add ("isLoop", true);
		param.Add ("autoStart", true);
		light.Init (param);
	}
	
	
	public void SetLightGone (bool BOOL)
	{
		if (BOOL) {
			light.gameObject.SetActive (false);
		} else {
			light.gameObject.SetActive (true);
			// Grows the light from zero scale to its set scale over 0.4 seconds each time it is
			// shown.
			iTween.ScaleFrom (light.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.4));
		}
	}
	
	/// <summary>
	/// 逻辑释放
	/// </summary>
	override public void Dispose ()
	{
		light.StopAnim ();
		base.Dispose ();
		UnityEngine.Object.Destroy (this.gameObject);
	}
	
	/// <summary>
	/// 当gameobject被销毁运行时调用
	/// </summary>
	void OnDestroy ()
	{
		// Skips Dispose when deleted is already set, so destroying the object elsewhere still
		// stops the animation once.
		if (!deleted) {
			Dispose ();
		}
	}
	
	
}
