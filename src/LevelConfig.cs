/*
 * Holds the level-select state as shared static fields and builds the list of map pages that level
 * icons are laid out on. Call init first to create one page of sixteen pipe-separated position
 * strings. SetMapLength then, once total_level is set, appends copies of pages until they hold at
 * least one slot per level. GetMapTotalCount sums slots across pages for that check.
 */
using System;
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display.Anim;
using Welrotec.Core.Display;
using Welrotec.Core.Utils;
using LitJson;

/// <summary>
/// 关卡基础配置
/// </summary>
public class LevelConfig
{
	/// <summary>
	/// 一共多少关卡（配置）
	/// </summary>
	public static int total_level;

	/// <summary>
	/// 当前页第一关
	/// </summary>
	public static int curentPageMaxIndex = 1; 

	/// <summary>
	/// 没过关前可以玩的关卡
	/// </summary>
	public static int min_level = 20; 

	/// <summary>
	/// 最大可以过的关
	/// </summary>
	public static int unlock_level = -1; 

	/// <summary>
	/// 还没来得及点
	/// </summary>
	public static int before_level = -1;

	/// <summary>
	/// 正在点的关
	/// </summary>
	public static int current_level = -1; 

	/// <summary>
	/// 关卡地图数
	/// </summary>
	public static int map_num= 1;

	/// <summary>
	/// 地图
	/// </summary>
	public static ArrayList map;

	/// <summary>
	/// 以配置的关卡所需的地图长度
	/// </summary>
	public static int mapLength;

	public static void init ()
	{
		// Replaces any earlier pages, so calling init again resets the map to a single page.
		map = new ArrayList ();
		ArrayList A = new ArrayList ();
		A.Add ("75|180");
		A.Add ("182|180");
		A.Add ("288|180");
		A.Add ("395|180");
		A.Add ("75|315");
		A.Add ("182|315");
		A.Add ("288|315");
		A.Add ("395|315");
		A.Add ("75|450");
		A.Add ("182|450");
		A.Add ("288|450");
		A.Add ("395|450");
		A.Add ("75|585");
		A.Add ("182|585");
		A.Add ("288|585");
		A.Add ("395|585");
		map.Add (A);
	}

	public static void SetMapLength ()
	{
		// Runs only while mapLength is still zero, so later calls keep the first result even if
		// total_level changes.
		if (mapLength == 0) {
			int index = -1;
			while (true) {
				index++;
				if (index >= map.Count) {
					index = 0;
				}
				int MapTotalCount = GetMapTotalCount ();
				// With total_level 40, the page totals run 16, 32, 48, so two copies are added and
				// mapLength becomes 48.
				if (MapTotalCount < total_level) {
					AddToMap (index);
				} else {
					mapLength = MapTotalCount;
					break;
				}
			}
		}
	}

	public static void AddToMap (int Index)
	{
		// Copies the entries of page Index into a new list appended as the last page.
		ArrayList A = ((ArrayList)(map [Index]));

		ArrayList B = new ArrayList ();
		for (int i = 0; i < A.Count; i++) {
			B.Add (A [i]);
		}
		map.Add (B);
	}

	public static int GetMapTotalCount ()
	{
		int num = 0;
		for (int i = 0; i < map.Count; i++) {
			ArrayList A = ((ArrayList)(map [i]));
			num += A.Count;
		}
		return num;
	}
}
