/*
 * Game-wide settings: platform and save mode, page ids, the level list and the board's constants.
 * LocalConfig is the shipped level list: a JSON array of level file names in the Resources folder.
 */
using System.Collections;

public static class GameConfig
{
	public static int Platform = Constant.ANDROID;
	public static int SaveServiceType = Constant.SAVE_LEVELMODE;

	public const int ButtonClip = (int)SoundName.ButtonClip;

	//页面 id
	public const int MENU_INDEX = 1;
	public const int LEVEL_INDEX = 2;
	public const int HELP_INDEX = 3;
	public const int HIGH_INDEX = 4;
	public const int GAME_INDEX = 5;
	public const int LOCK_INDEX = 6;

	/// <summary>
	/// 关卡列表 (levelConfigUO)
	/// </summary>
	public static ArrayList levelList = new ArrayList();
	public static string LocalConfig = "[\"levels/level1\",\"levels/level2\",\"levels/level3\",\"levels/level4\",\"levels/level5\",\"levels/level6\",\"levels/level7\",\"levels/level8\",\"levels/level9\",\"levels/level10\",\"levels/level11\",\"levels/level12\",\"levels/level13\",\"levels/level14\",\"levels/level15\",\"levels/level16\",\"levels/level17\",\"levels/level18\",\"levels/level19\",\"levels/level20\"]";

	public static bool GEMCHANGE = false;
	public static int GEMNUM = 0;
	/// <summary>
	/// 宝石种类
	/// </summary>
	public static int GEMS_TYPES = 6;
	/// <summary>
	/// 格子大小 (flash pixels)
	/// </summary>
	public static float BLOCKSIZE = 55f;
}
