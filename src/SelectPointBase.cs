/*
 * Base for level points: init stores the level id and picks the background frame from the unlock
 * state. Subclasses call it before their own setup. Dispose also destroys the GameObject, and
 * OnDestroy routes to Dispose if it has not run yet.
 */
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

/// <summary>
/// 关卡选择基础类
/// </summary>
public class SelectPointBase : DisplayObjectContainer {
	/// <summary>
	///显示的关卡数
	/// </summary>
	[HideInInspector]
	public int levelId;
	/// <summary>
	///状态为没解锁刷为灰色，过关显示为绿色
	/// </summary>
	public MultipleView BackGrooud_Obj;
	
	/// <summary>
	/// Subclasses may overwrite this default; LevelSelectThume sets it before calling init.
	/// </summary>
	protected string Name = "Point";
	/// <summary>
	/// 初始化
	/// </summary>
	public void init (int levelid)
	{
		levelId = levelid;
		// With unlock_level 5, level 5 gets frame 1 and level 6 gets frame 0.
		if (levelId <= LevelConfig.unlock_level) {
			BackGrooud_Obj.init (1);
		} else {
			BackGrooud_Obj.init (0);
		}
	}
	
	/// <summary>
	/// 释放内存
	/// </summary>
	override public void Dispose ()
	{
		base.Dispose ();
		Destroy (this.gameObject);
	}
	
	/// <summary>
	/// 当gameobject被销毁运行时调用
	/// </summary>
	void OnDestroy ()
	{
		// Guards against running Dispose twice when Destroy triggers OnDestroy.
		if (!deleted) {
			Dispose ();
		}
	}
}
