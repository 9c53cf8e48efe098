/*
 * Holds game-wide settings as public static fields that are not readonly: platform, orientation
 * and alignment codes, save-mode codes, store and asset host strings, and several timing and limit
 * values. Any code may reassign one, and every later reader sees the change.
 */
using UnityEngine;

public class Constant
{
    public Constant()
    {
    }
    public static int IPHONE = 1;
    public static int ANDROID = 2;
    public static int LANDSCAPE = 1;
    /// <summary>
    /// PageEffectsManager compares GameData's ScreenMode with PORTRAIT to slide pages horizontally;
    /// any other value slides them vertically.
    /// </summary>
    public static int PORTRAIT = 2;
	public static int SCREENALIGNLEFT = 1;
	public static int SCREENALIGNCENTER = 2;
	public static int SCREENALIGNRIGHT = 3;

	public static int CONNECTSPACETIME = 5;

	public static int SAVE_LEVELMODE = 1;
	public static int SAVE_HIGHMODE = 2;

	public static string more_url = "https://itunes.apple.com/us/artist/sample-studio/id000000000";
	public static string develop_Name = "sample-studio";

	public static string TxtServiceHost = "http://assets.example/";
	public static string ImageServiceHost = "http://assets.example/";
	public static string image_Path = "images/icon/";

	public static int DayTimes = 20000;
	public static int EarnTimes = 20000;
	public static int PopRateTime = 10000;
	public static int PopTuiTime = 10000;

	public static int cmaxHint = 1;
	public static int cmaxLevel = 1;

	public static int FlowTuiType = 2;
	public static int WinsTuiType = 1;
}
