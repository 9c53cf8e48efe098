/*
 * Holds game-wide configuration in one lazily created instance that everything reaches through
 * getInstance. InitAry fixes the leaderboard count and derives the leaderboard index fields from
 * it. It then builds parallel per-leaderboard score lists and fills identifiers, orientation,
 * screen-adaptation sizes, server and config paths. Only after every field is set does it hand
 * over to the base class's InitAry.
 */
using System.Collections;
using UnityEngine;
public class GameData : GameBaseData
{
    private static GameData single;
    public GameData() { }
	public static bool IsDebug = false;
    /// <summary>
    /// Creates the instance on the first call; every later call returns that same object.
    /// </summary>
    public static GameData getInstance()
    {
        if (single == null)
        {
            single = new GameData();
        }
        return single;
    }

    public void InitAry()
    {
        // NetAvailable is forced to 1 only in debug; otherwise it keeps whatever value it already
        // had.
        if (IsDebug)
        {
            NetAvailable = 1;

        }

       // LeaderNum is fixed at 1, so the first branch runs: scoreMode_Index and levelMode_Index
       // both become 0, and HighscoreType holds a single 0.
       LeaderNum = 1;
     HighscoreType = new ArrayList();
        if (LeaderNum == 1|| LeaderNum==0)
        {
            scoreMode_Index=0;
            HighscoreType.Add(levelMode_Index = 0);

        }
        else if (LeaderNum == 2)
        {
            // With two leaderboards, level mode takes index 0 and score mode index 1.
            HighscoreType.Add(levelMode_Index = 0);
   
            HighscoreType.Add(scoreMode_Index = 1);
        }
        HIGHSCORE = new ArrayList();
        SubmitHighScore = new ArrayList();

        CanSubmitToServer = new ArrayList();
        // The three lists stay parallel with one slot per leaderboard; a count of 0 still gets one
        // slot so index 0 exists. With LeaderNum 1 they become [0], [0], [false].
        if (LeaderNum == 0)
        { HIGHSCORE.Add(0); SubmitHighScore.Add(0); CanSubmitToServer.Add(false); }
        else
        {
            for (int i = 0; i < LeaderNum; i++)
            {
                HIGHSCORE.Add(0); SubmitHighScore.Add(0); CanSubmitToServer.Add(false);

            }
        }

        leaderboardID = new ArrayList();
        leaderboardID.Add("com.GalneRex.JewelsBlitz" + ".leader");
        
        UmengId = string.Empty;
        packId = "com.GalneRex.JewelsBlitz";
        ScreenMode = Constant.PORTRAIT;
        GameConfig.Platform = Constant.ANDROID;
        GameConfig.SaveServiceType = Constant.SAVE_LEVELMODE;
        ScreenAlign = Constant.SCREENALIGNLEFT;
        ///屏幕适配
        if (ScreenMode == Constant.LANDSCAPE)
        {
            ScreenAdaptation.min_width = 640;
            ScreenAdaptation.min_height = 480;
            ScreenAdaptation.min_main_ad_width = 800;
            ScreenAdaptation.min_main_ad_height = 480;
            ScreenAdaptation.maxRatio = ScreenAdaptation.min_height / ScreenAdaptation.min_width;
            ScreenAdaptation.MainAdShowRatio = ScreenAdaptation.min_main_ad_height / ScreenAdaptation.min_main_ad_width;
        }
        else
        {
            // ScreenMode was just set to PORTRAIT, so this branch runs; both branches divide the
            // short side by the long side.
            ScreenAdaptation.min_width = 480;
            ScreenAdaptation.min_height = 765;
            ScreenAdaptation.min_main_ad_width = 480;
            ScreenAdaptation.min_main_ad_height = 800;
            ScreenAdaptation.maxRatio = ScreenAdaptation.min_width / ScreenAdaptation.min_height;
            ScreenAdaptation.MainAdShowRatio = ScreenAdaptation.min_main_ad_width / ScreenAdaptation.min_main_ad_height;
        }
        needloadWeb_Config = false;
        LeaderBoardType = "google";
        ServerHost = "http://game-server.example/";
        ConfigFilePath = "GameConfig/BasketballToss/";
        ImagesFilePath = "GameConfig/BasketballToss/";
        config_json_name = "levels.txt";
        appId = 48;
        base.InitAry();
    }

    public void InitGameData()
    {
        base.InitGameData();
    }
}
