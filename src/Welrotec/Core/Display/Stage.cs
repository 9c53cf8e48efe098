/*
 * Boots the game and routes page changes. Init makes this object the shared stage, loads the saved
 * game data and the level config, sets the design size, applies the mute settings, picks the phone
 * interface and creates the floating ads. Page changes start only when StartPages builds the
 * PageEffectsManager. That happens at once, or after the web config finishes and
 * loadConfigCompleted runs. Until then GoToPage only remembers the requested page.
 */
using System.Collections;
using UnityEngine;

namespace Welrotec.Core.Display
{
/// <summary>
///     舞台: the scene's root container; holds the prefabs, starts the game and switches pages.
/// </summary>
public class Stage : DisplayObjectContainer
{
    /// <summary>
    /// 页面 prefab, in page-id order (id 1 at [0])
    /// </summary>
    public PageInterface[] PagePrefabs;
    /// <summary>
    /// 命名 prefab ("Font", "PopAd", "Tip", ...), found by their GameObject's name
    /// </summary>
    public DisplayObject[] Prefabs;
    public SoundManage SoundObject;
    public MusicManage MusicObject;
    public FlowAds FlowAdsPrefab;
    public UpdateView UpdateViewPrefab;
    public AdS AdPrefab;

    private FlowAds flowAdsObject;
    private UpdateView updateViewObject;
    private AdS adObject;
    private PageEffectsManager pageManager;
    /// <summary>
    /// -1 means no page was requested before the pages started; only the latest request is kept.
    /// </summary>
    private int pendingPage = -1;

    public new SoundManage Sound
    {
        get { return SoundObject; }
    }

    public new MusicManage Music
    {
        get { return MusicObject; }
    }

    public FlowAds FlowAdsObject
    {
        get { return flowAdsObject; }
    }

    public void Init()
    {
        stage = this;
        GameData.getInstance().InitAry();
        GameData.getInstance().InitGameData();
        LevelConfig.init();
        //设计尺寸, before the camera adapts
        CoordinateSystem.Reinit(CoordinateSystem.Flash_DesignWidth, CoordinateSystem.Flash_DesignHeight);

        // The saved settings are applied to the sound and music managers before any page plays a
        // clip.
        if (!GameData.getInstance().sound) Sound.Mute();
        if (!GameData.getInstance().music) Music.Mute();

        InitPhoneInterface();
        GameData.getInstance().GameInterface.UpdateOnlineConfig();

        flowAdsObject = Instantiate(FlowAdsPrefab) as FlowAds;
        addChild(flowAdsObject, true);

        // When a web config must load, the UpdateView shows and StartPages waits for
        // loadConfigCompleted.
        if (GameData.getInstance().needloadWeb_Config)
        {
            updateViewObject = Instantiate(UpdateViewPrefab) as UpdateView;
            addChild(updateViewObject, true);
            updateViewObject.init();
        }
        else
        {
            StartPages();
        }
    }

    /// <summary>
    /// 平台接口 by GameConfig.Platform, set as GameData.GameInterface
    /// </summary>
    public void InitPhoneInterface()
    {
        GameObject phone = GetObject();
        if (GameConfig.Platform == Constant.IPHONE)
        {
            IphoneInterface iphone = phone.AddComponent<IphoneInterface>();
            iphone.stage = this;
            GameData.getInstance().GameInterface = iphone;
            iphone.init();
        }
        else
        {
            phone.name = "AndroidManager";
            AndroidInterface android = phone.AddComponent<AndroidInterface>();
            android.stage = this;
            GameData.getInstance().GameInterface = android;
            android.VerifyPackageId();
            android.GetNetWorkState();
            android.ReadLocalData();
        }
    }

    private void StartPages()
    {
        pageManager = new PageEffectsManager(this);
        // A GoToPage made while the config loaded is replayed now, without its parameters.
        if (pendingPage != -1)
        {
            GoToPage(pendingPage, null);
        }
    }

    public void loadConfigCompleted(int state)
    {
        if (updateViewObject != null)
        {
            updateViewObject.Dispose();
            updateViewObject = null;
        }
        StartPages();
    }

    public GameObject GetObject()
    {
        // Each call makes a new empty GameObject; callers hang components such as UHttp or display
        // layers on it.
        return new GameObject();
    }

    public DisplayObject GetInstantiateObject(string name)
    {
        // The first prefab whose GameObject name matches is cloned; the result is null when none
        // matches.
        for (int i = 0; i < Prefabs.Length; i++)
        {
            if (Prefabs[i].gameObject.name == name)
            {
                return Instantiate(Prefabs[i]) as DisplayObject;
            }
        }
        return null;
    }

    public PageInterface getPagePrefabs(int index)
    {
        return PagePrefabs[index];
    }

    public void GoToPage(int id, Hashtable para)
    {
        //页面还没开始 (web config loading): shown as soon as they start
        if (pageManager == null)
        {
            pendingPage = id;
            return;
        }
        pageManager.GoToPage(id, para);
    }

    public void BackToPage(int id, Hashtable para = null)
    {
        // Unlike GoToPage, this needs the page manager to be built already.
        pageManager.BackToPage(id, para);
    }

    public void ChangeSceneComplete(Hashtable para)
    {
        pageManager.ChangeScene(false, "Come", para);
    }

    public void LevelSelectHandle(int levelId)
    {
        LevelConfig.current_level = levelId;
        GoToPage(GameConfig.GAME_INDEX, null);
    }

    public void ShowAd()
    {
        // The ad object is created on first use and afterwards only activated and deactivated.
        if (adObject == null)
        {
            adObject = Instantiate(AdPrefab) as AdS;
        }
        adObject.gameObject.SetActive(true);
    }

    public void HideAd()
    {
        if (adObject != null)
        {
            adObject.gameObject.SetActive(false);
        }
    }

    public void ShowInterstitial()
    {
        print("ShowInterstitial");
    }
}
}
