/*
 * Holds the game's saved and online state and routes its platform calls. InitAry blanks the
 * fields, then InitGameData reads them from prefs through publicMethods, makes the phone id once,
 * rebuilds the per-level score and star lists padded to LevelConfig.total_level, and sets the
 * unlocked and current level from them. Level results, high scores and the gem count are written
 * back to prefs and passed to the iPhone or Android interface, chosen by GameConfig.Platform, and
 * to GameInterface. Level lists are stored as integers joined with "|". HIGHSCORE must already
 * hold its entries before InitGameData, and the saving and platform calls go through
 * GameInterface.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏基础数据: the saved state (prefs through publicMethods), the online settings and the platform calls.
/// </summary>
public class GameBaseData
{
    public int NetAvailable = 0;
    public int LeaderNum;
    public ArrayList HighscoreType;
    public int scoreMode_Index;
    public int levelMode_Index;
    public ArrayList HIGHSCORE;
    public ArrayList SubmitHighScore;
    public ArrayList CanSubmitToServer;
    public ArrayList leaderboardID;
    public string UmengId;
    public string packId;
    public int ScreenMode;
    public int ScreenAlign;
    public bool needloadWeb_Config;
    public string LeaderBoardType;
    public string ServerHost;
    public string ConfigFilePath;
    public string ImagesFilePath;
    public string config_json_name;
    public int appId;
    public bool ShowMainAd;
    public bool AdaptionMain;
    public PhoneInterface GameInterface;

    public int IAd_Show;
    public string IAd_Unit;
    public int InAdShow;
    public string Phone_UUID;
    public string PhoneRatio;
    public string Phone_Name;
    public string RateAppId;
    public int Rated;
    public string UserEmails;
    public int activate_bool;
    public int earn_gem;
    public string flowAppInfo;
    public string flowtui_appleId;
    public string flowtujian_icon;
    public int tuijian_Rate;
    public string tujian_appId;
    public string tujian_icon;
    public int updateVersion;
    public int update_time_cha;
    public int web_config_version;

    //每关最高分 / 星星 (index = level - 1)
    public ArrayList LevelScoreAry = new ArrayList();
    public ArrayList LevelStarAry = new ArrayList();

    /// <summary>
    /// Backing field of sound; InitAry and InitGameData write it directly, so loading never writes
    /// the SoundOff pref back.
    /// </summary>
    private bool _sound = true;
    //音效开关 (saved as it changes)
    public bool sound
    {
        get { return _sound; }
        set { _sound = value; publicMethods.SaveIntPrefs("SoundOff", value ? 0 : 1); }
    }
    //音乐开关
    public bool music = true;

    public void InitAry()
    {
        IAd_Show = 0; IAd_Unit = string.Empty; InAdShow = 0;
        Phone_UUID = string.Empty; PhoneRatio = string.Empty; Phone_Name = string.Empty;
        RateAppId = string.Empty; Rated = 0; UserEmails = string.Empty;
        activate_bool = 0; earn_gem = 0;
        flowAppInfo = string.Empty; flowtui_appleId = string.Empty; flowtujian_icon = string.Empty;
        tuijian_Rate = 0; tujian_appId = string.Empty; tujian_icon = string.Empty;
        updateVersion = 0; update_time_cha = 0; web_config_version = 0;
        // These go straight to the fields, not through the sound setter, so resetting does not
        // touch saved prefs.
        _sound = true; music = true;
        LevelScoreAry = new ArrayList();
        LevelStarAry = new ArrayList();
    }

    public void InitGameData()
    {
        RateAppId = publicMethods.ReadStringPrefs("RateAppId", RateAppId);
        Rated = publicMethods.ReadIntPrefs("Rated", Rated);
        tuijian_Rate = publicMethods.ReadIntPrefs("tuijian_Rate", tuijian_Rate);
        tujian_icon = publicMethods.ReadStringPrefs("tujian_icon", tujian_icon);
        tujian_appId = publicMethods.ReadStringPrefs("tujian_appId", tujian_appId);
        InAdShow = publicMethods.ReadIntPrefs("InAdShow", InAdShow);
        IAd_Show = publicMethods.ReadIntPrefs("IAdShow", IAd_Show);
        IAd_Unit = publicMethods.ReadStringPrefs("IAdUnit", IAd_Unit);
        flowtujian_icon = publicMethods.ReadStringPrefs("flowtujian_icon", flowtujian_icon);
        flowtui_appleId = publicMethods.ReadStringPrefs("flowtui_appleId", flowtui_appleId);
        flowAppInfo = publicMethods.ReadStringPrefs("flowAppInfo", flowAppInfo);
        web_config_version = publicMethods.ReadIntPrefs("web_config_version", web_config_version);
        activate_bool = publicMethods.ReadIntPrefs("activate", activate_bool);
        updateVersion = publicMethods.ReadIntPrefs("updateVersion", updateVersion);
        update_time_cha = publicMethods.ReadIntPrefs("updateTimeCha", update_time_cha);
        earn_gem = publicMethods.ReadIntPrefs("earn_gem", earn_gem);
        ServerHost = publicMethods.ReadStringPrefs("ServerHost", ServerHost);
        UserEmails = publicMethods.ReadStringPrefs("UserEmails", UserEmails);
        //网页关卡配置: the code's value unless the saved pref "needloadWeb_Config" is set (1 turns it on)
        needloadWeb_Config = publicMethods.ReadIntPrefs("needloadWeb_Config", needloadWeb_Config ? 1 : 0) == 1;

        //本机 id: made once and kept, so the server answers this phone's data back
        Phone_UUID = publicMethods.ReadStringPrefs("Phone_UUID", string.Empty);
        // Guid "N" format gives 32 hex digits without hyphens.
        if (Phone_UUID.Equals(string.Empty))
        {
            Phone_UUID = Guid.NewGuid().ToString("N");
            publicMethods.SaveStringPrefs("Phone_UUID", Phone_UUID);
        }
        // For example "480*800" on the player's screen.
        PhoneRatio = Screen.width + "*" + Screen.height;
        Phone_Name = Application.platform.ToString();

        // With no saved pref the default 0 leaves sound and music on; only a saved 1 turns them
        // off.
        _sound = publicMethods.ReadIntPrefs("SoundOff", 0) != 1;
        music = publicMethods.ReadIntPrefs("MusicOff", 0) != 1;
        GameConfig.GEMNUM = publicMethods.ReadIntPrefs("GemNum", GameConfig.GEMNUM);

        // Only as many slots as HIGHSCORE already has are read; a slot with no saved pref gets 0.
        for (int i = 0; i < HIGHSCORE.Count; i++)
        {
            HIGHSCORE[i] = publicMethods.ReadIntPrefs("HighScore" + i, 0);
        }

        // Split, then pad: a saved "120|0" with total_level 4 becomes [120, 0, 0, 0].
        LevelScoreAry = SplitAry(publicMethods.ReadStringPrefs("LevelScoreString", string.Empty));
        LevelStarAry = SplitAry(publicMethods.ReadStringPrefs("LevelStarString", string.Empty));
        ReInitLevelScoreAry();
        ReInitLevelStarAry();
        // The result is at least 1, so a player with nothing saved starts at level 1, and play
        // resumes at the highest unlocked level.
        LevelConfig.unlock_level = Mathf.Max(1, publicMethods.GetUnlockLevel(JoinAry(LevelScoreAry)));
        LevelConfig.current_level = LevelConfig.unlock_level;
    }

    #region score
    public int getHighScore(int index)
    {
        // Entries are boxed ints as put there by InitGameData and saveHighScore; the unboxing cast
        // needs exactly that.
        return (int)HIGHSCORE[index];
    }

    public void saveHighScore(int index, bool submit)
    {
        // Saves whatever HIGHSCORE holds for the slot; submit only forwards the slot index to the
        // platform.
        publicMethods.SaveIntPrefs("HighScore" + index, getHighScore(index));
        if (submit)
        {
            if (IsIphone) Iphone.SubmitScoreAuto(index);
            else Android.SubmitScoreAuto(index);
        }
    }

    public void saveHighScore(int index, int score, bool submit)
    {
        // Only ever raises the stored best, but a lower score still goes on to be saved and
        // submitted.
        if (score > getHighScore(index))
        {
            HIGHSCORE[index] = score;
        }
        saveHighScore(index, submit);
    }

    public int getScoreOflevel(int level)
    {
        // Levels are 1-based; a level outside the list gives 0 instead of throwing.
        return (level >= 1 && level <= LevelScoreAry.Count) ? (int)LevelScoreAry[level - 1] : 0;
    }

    public int getStarOfLevel(int level)
    {
        // Saved stars are clamped to 0..3, so a stored 5 reads as 3 and -1 as 0.
        return (level >= 1 && level <= LevelStarAry.Count) ? Math.Clamp((int)LevelStarAry[level - 1], 0, 3) : 0;
    }

    /// <summary>
    /// Only pads with zeros up to total_level; a longer list is kept as it is.
    /// </summary>
    public void ReInitLevelScoreAry()
    {
        while (LevelScoreAry.Count < LevelConfig.total_level) LevelScoreAry.Add(0);
    }

    public void ReInitLevelStarAry()
    {
        while (LevelStarAry.Count < LevelConfig.total_level) LevelStarAry.Add(0);
    }

    //服务器或手机传回的数据 "a|b|c"
    public void LoadGameData(int index, string type, string data)
    {
        if (type.Equals("score"))
        {
            LevelScoreAry = SplitAry(data);
            ReInitLevelScoreAry();
        }
        else if (type.Equals("star"))
        {
            LevelStarAry = SplitAry(data);
            ReInitLevelStarAry();
        }
        // Any other type leaves both lists unchanged but still saves them and re-derives the
        // unlock level.
        SaveLevelData();
        // Max keeps loaded data from lowering an unlock level the player already has.
        LevelConfig.unlock_level = Mathf.Max(LevelConfig.unlock_level, publicMethods.GetUnlockLevel(JoinAry(LevelScoreAry)));
    }

    /// <summary>
    /// 过关: keeps the best score and stars of the level, unlocks the next one, high score = sum of the best level scores;
    /// saves them and hands them to the platform and the server.
    /// </summary>
    public void SaveLevelResult(int level, int score, int star)
    {
        while (LevelScoreAry.Count < level) LevelScoreAry.Add(0);
        while (LevelStarAry.Count < level) LevelStarAry.Add(0);
        // Best result wins: a stored 300 with a new 250 stays 300; stars are handled the same way.
        if (score > (int)LevelScoreAry[level - 1]) LevelScoreAry[level - 1] = score;
        if (star > (int)LevelStarAry[level - 1]) LevelStarAry[level - 1] = star;
        // Finishing level 5 unlocks at least level 6, even when the score is lower than before.
        LevelConfig.unlock_level = Mathf.Max(LevelConfig.unlock_level, level + 1);
        SaveLevelData();

        // The high score for levelMode_Index is the sum of the best level scores: [300, 120, 0]
        // gives 420, and saveHighScore only raises the stored value.
        int sum = 0;
        foreach (int s in LevelScoreAry) sum += s;
        saveHighScore(levelMode_Index, sum, true);

        string scoreStr = JoinAry(LevelScoreAry);
        string starStr = JoinAry(LevelStarAry);
        // The platform receives both strings before GameInterface gets the high score with them.
        if (IsIphone)
        {
            Iphone.SaveScoreData(scoreStr);
            Iphone.SaveStarData(starStr);
        }
        else
        {
            Android.SaveScoreData(scoreStr);
            Android.SaveStarData(starStr);
        }
        GameInterface.SaveLevelStarAndScore(getHighScore(levelMode_Index), starStr, scoreStr);
    }

    public void SaveGemNum(bool submit)
    {
        // The gem count is always saved locally; submit also sends it with the current high score
        // and level strings.
        publicMethods.SaveIntPrefs("GemNum", GameConfig.GEMNUM);
        if (submit)
        {
            GameInterface.SaveLevelStarAndScore(getHighScore(levelMode_Index), JoinAry(LevelStarAry), JoinAry(LevelScoreAry));
        }
    }

    private void SaveLevelData()
    {
        publicMethods.SaveStringPrefs("LevelScoreString", JoinAry(LevelScoreAry));
        publicMethods.SaveStringPrefs("LevelStarString", JoinAry(LevelStarAry));
    }

    private static ArrayList SplitAry(string data)
    {
        ArrayList ary = new ArrayList();
        // Null or empty gives an empty list, which ReInit callers then pad; "5|x|7" gives [5, 0,
        // 7] because unparsable pieces stay 0.
        if (data == null || data.Equals(string.Empty)) return ary;
        foreach (string s in data.Split('|'))
        {
            int v = 0;
            int.TryParse(s, out v);
            ary.Add(v);
        }
        return ary;
    }

    private static string JoinAry(ArrayList ary)
    {
        // Each boxed entry is written with ToString, so [5, 0, 7] becomes "5|0|7", the form
        // SplitAry reads back.
        return string.Join("|", ary.ToArray());
    }
    #endregion

    #region platform
    /// <summary>
    /// Every platform other than Constant.IPHONE takes the Android branch in the methods below.
    /// </summary>
    private bool IsIphone { get { return GameConfig.Platform == Constant.IPHONE; } }
    /// <summary>
    /// The as-casts give null when GameInterface is not of that type.
    /// </summary>
    private AndroidInterface Android { get { return GameInterface as AndroidInterface; } }
    private IphoneInterface Iphone { get { return GameInterface as IphoneInterface; } }

    public bool enableLeaderBoard()
    {
        return LeaderNum > 0;
    }

    //包名检查: any other package name locks the game (the lock page instead of the menu)
    public void CheckPackageInfo(string packinfo)
    {
        // Exact, case-sensitive comparison against packId from the settings.
        if (!packId.Equals(packinfo))
        {
            GameInterface.stage.GoToPage(GameConfig.LOCK_INDEX, null);
        }
    }

    public void OpenWebUrl(string url)
    {
        // On iPhone the address opens through Application.OpenURL; elsewhere the Android
        // interface's store call handles it.
        if (IsIphone) Application.OpenURL(url);
        else Android.OpenStoreApp(url);
    }

    public void ShowLeaderBoard()
    {
        if (IsIphone) Iphone.ShowLeaderBoard();
        else Android.ShowLeaderBoard();
    }

    public void ShowMoreGame()
    {
        if (IsIphone) Iphone.ShowMoreGame();
        else Android.ShowMoreGame();
    }

    public void ShowWindows(string title, string text)
    {
        if (IsIphone) Iphone.ShowWindows(title, text);
        else Android.ShowWindows(title, text);
    }
    #endregion
}
