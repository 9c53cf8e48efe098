/*
 * Plain data for loading one level: success flag, source type and file path.
 */
using UnityEngine;

public class levelConfigUO {
	/// <summary>
	/// 加载资源是否成功
	/// </summary>
	public bool Check = true;
	/// <summary>
	/// 资源类型是否来自unity游戏文件
	/// </summary>
	public bool isResources=true;
	
	/// <summary>
	/// 关卡地址+名称
	/// </summary>
	public string levelFile=string.Empty;
}
