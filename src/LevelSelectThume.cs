/*
 * Level tile on the select screen. init first sets the background through the base class, then
 * either locks the tile or fills in number, stars and best score. The level being played shakes
 * every frame. A tap disables the collider, plays a short shake, and on its completion hands
 * levelId to the stage.
 */
using UnityEngine;
using System;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

/// <summary>
/// 关卡选择小项
/// </summary>
public class LevelSelectThume : SelectPointBase {
	/// <summary>
	///关卡数
	/// </summary>
	public GameScoreScript levelNum;
	/// <summary>
	///分数
	/// </summary>	
	public GameScoreScript ScoreNum;
	/// <summary>
	///得分框
	/// </summary>
	public GameObject ScoreBG;
	/// <summary>
	///锁
	/// </summary>
	public GameObject slock;
	/// <summary>
	///星星1
	/// </summary>
	public MultipleView star1;
	/// <summary>
	///星星2
	/// </summary>
	public MultipleView star2;
	/// <summary>
	///星星3
	/// </summary>
	public MultipleView star3;
	
	
	void Start ()
	{
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="levelid">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void init (int levelid)
	{
		Name = "Name";
		base.init (levelid);
		// Levels above unlock_level lose their collider so they cannot be tapped, and show only
		// the lock.
		if (levelId > LevelConfig.unlock_level) {
			//是否超出已过的最大层
			collider2D.enabled = false;
			slock.SetActive (true);
			ScoreBG.SetActive (false);
		} else {
			levelNum.init ();
			levelNum.setNumber (levelId);
			ScoreNum.init ();
			setStarValue ();
			setScoreValue ();
			
			// Only the level being played gets the ENTER_FRAME listener, so only it keeps shaking.
			if (levelid == LevelConfig.current_level) {
				framespeed = 1.5f;
				addEventListener (Welrotec.Core.Events.Event.ENTER_FRAME, UpdateAnim);
			}
		}
	}
	
	public void UpdateAnim ()
	{
		// Called every frame through the listener, restarting a 0.2 second scale shake.
		iTween.ShakeScale (gameObject, iTween.Hash ("amount", new Vector3 (0.25f, 0.25f, 0), "time", 0.2F));
	}
	
	/// <summary>
	/// 设置星星
	/// </summary>
	public void setStarValue ()
	{
		int StarCount = GameData.getInstance ().getStarOfLevel (levelId);
		// Zero stars leaves the star objects as they are; counts 1 to 3 light that many stars from
		// the left and set the rest to frame 0.
		if (StarCount > 0) {

			this.star1.gameObject.SetActive (true);
			this.star2.gameObject.SetActive (true);
			this.star3.gameObject.SetActive (true);

			if (StarCount == 1) {
				this.star1.init (1);
				this.star2.init (0);
				this.star3.init (0);
			} else if (StarCount == 2) {
				this.star1.init (1);
				this.star2.init (1);
				this.star3.init (0);
			} else if (StarCount == 3) {
				this.star1.init (1);
				this.star2.init (1);
				this.star3.init (1);
			}
		}
	}
	
	/// <summary>
	/// 设置分数
	/// </summary>
	public void setScoreValue ()
	{
		int BestScore = GameData.getInstance ().getScoreOflevel (levelId);
		// A score above zero shows the number; zero or less hides both the number and its frame.
		if (BestScore > 0) {
			int Value = BestScore;
			//转换为分钟
			int minute = Mathf.FloorToInt (Value / 60f);
			//得到剩余的秒
			Value -= minute * 60;
			
			this.ScoreNum.gameObject.SetActive (true);
			this.ScoreNum.setNumber (BestScore);
		} else {
			this.ScoreNum.gameObject.SetActive (false);
			this.ScoreBG.SetActive (false);
		}
	}
	
	void OnMouseDown ()
	{  
		// Disabling the collider stops repeat taps from starting another shake before
		// ShakeComplete runs.
		collider2D.enabled = false;
		iTween.ShakePosition (gameObject, iTween.Hash ("amount", new Vector3 (0f, 0.08f, 0), "time", 0.3f
		, "oncompletetarget", gameObject, "oncomplete", "ShakeComplete"));
	}
	
	//把玩的第几关传递到上一层
	public void ShakeComplete ()
	{
		// Runs when the tap shake finishes, so the selection is reported after the animation.
		stage.LevelSelectHandle (levelId);
	}
	
	
	/// <summary>
	/// 释放内存
	/// </summary>
	override public void Dispose ()
	{
		// Removes the frame listener before the base release, so UpdateAnim no longer runs on this
		// tile.
		removeEventListener (Welrotec.Core.Events.Event.ENTER_FRAME, UpdateAnim);
		base.Dispose ();
		Destroy (this.gameObject);
	}
	
	void OnDestroy ()
	{
		if (!deleted) {
			Dispose ();
		}
	}
	
}
