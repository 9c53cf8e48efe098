/*
 * Base class for game pages. OnInit makes the page its own display root and records its index,
 * OnShow registers it as ScreenAdaptation's current page, and Dispose clears that registration. It
 * also drives the shared pop-ups. The rate prompt, thanks message and recommended-game prompt all
 * share one PopupObj slot, and that slot blocks a new pop-up until PopUpCloseHandle frees it. The
 * rate prompt and the recommendation prompt are both gated by a random roll and by a minimum time
 * since they last appeared, and that time is kept in player prefs. The recommendation prompt also
 * needs its icon on local storage and downloads it first if it is missing.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Window;
using System;
using Welrotec.Core.Fonts;
using LitJson;
using Welrotec.Core.Display;
using Welrotec.Core.Utils;

public class PageInterface : AdapteInterface
{
	/// <summary>
	/// Set by OnInit and hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public int PAGE_INDEX;
	protected string PageName = "PageInterface";
	
	//tip
	private DisplayObjectContainer TipContainer;
	private UHttp DownLoadHttp;
	private Popup PopupObj;

	//判断是否已经完全初始化了
	protected bool init = false;

	public void OnInit (int PAGE_INDEX)
	{
		// The page becomes the root of its own display tree.
		root = this;
		this.PAGE_INDEX = PAGE_INDEX;
	}

	public void OnShow (Hashtable Para)
	{
		// Para is not used here.
		ScreenAdaptation.curPage = this;
	}

	//music enable
	public void MusicSelectHandle ()
	{
		// Syncs the music channel's mute state with the saved setting; SoundSelectHandle does the
		// same for effects.
		if (GameData.getInstance ().music) {
			stage.Music.UnMute ();
		} else {
			stage.Music.Mute ();
		}
	}

	public void SoundSelectHandle ()
	{
		if (GameData.getInstance ().sound) {
			stage.Sound.UnMute ();
		} else {
			stage.Sound.Mute ();
		}
	}
	//feedback
	public void FeedBackHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);
		// The concrete interface is chosen by platform; on any other platform only the click sound
		// plays.
		if (GameConfig.Platform == Constant.ANDROID) {
			(GameData.getInstance ().GameInterface as AndroidInterface).ShowFeedBack ();
		} else if (GameConfig.Platform == Constant.IPHONE) {
			(GameData.getInstance ().GameInterface as IphoneInterface).ShowFeedBack ();
		}
	}
	//facbook
	public void FaceBookHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);
		if (GameConfig.Platform == Constant.ANDROID) {
			(GameData.getInstance ().GameInterface as AndroidInterface).ShowFaceBook ();
		} else if (GameConfig.Platform == Constant.IPHONE) {
			(GameData.getInstance ().GameInterface as IphoneInterface).ShowFaceBook ();
		}
	}

	public bool EnablePopRate ()
	{
		// The check refuses while no network is available.
		if (GameData.getInstance ().NetAvailable == 0) {
			return false;
		}		
		// Returning true also stamps the current time. Each successful check therefore starts a
		// new waiting period, and callers should make it their last gate.
		int LastPopRateTime = publicMethods.ReadIntPrefs ("LastPopRateTimes", 0);
		int CurTime = publicMethods.GetTimes ();
		if (CurTime - LastPopRateTime >= Constant.PopRateTime) {
			publicMethods.SaveIntPrefs ("LastPopRateTimes", CurTime);
			return true;
		} else {
			return false;
		}
	}
	//弹出rate窗口
	public void ShowPopUpRate (bool Show)
	{
		if(GameConfig.Platform !=Constant.IPHONE){
			return;
		}
		if (PopupObj != null) {			
			return;
		}

		if (!Show) {
			// Random.Range with int arguments returns 0 to 9. A tuijian_Rate of 3 therefore lets
			// about 30% of non-forced calls through.
			int r = UnityEngine.Random.Range (0, 10);
			if (r >= GameData.getInstance ().tuijian_Rate) {
				return;
			}
		}

		// The prompt is skipped when no rate app id is set or the player has already answered.
		if (GameData.getInstance ().RateAppId.Equals (string.Empty) || GameData.getInstance ().Rated == 1) {
			return;
		}
		if (!EnablePopRate ()) {
			return;
		}
		
		// Popup.Init reads each entry's type and title_id. Each ButtonName is later passed back to
		// PopUpCloseHandle.
		PopupObj = stage.GetInstantiateObject ("PopAd") as Popup;
		addChild (PopupObj, false);
		ArrayList poplist = new ArrayList ();

		//添加背景
		poppara para1 = new poppara ();
		para1.type = 0;
		para1.title_id = 0;
		poplist.Add (para1);	
		//添加content
		poppara para2 = new poppara ();
		para2.type = 1;
		para2.title_id = 0;
		poplist.Add (para2);
		//view like
		poppara para3 = new poppara ();
		para3.type = 2;
		para3.title_id = 0;
		para3.ButtonName = "like";
		poplist.Add (para3);
		//view no like
		poppara para4 = new poppara ();
		para4.type = 2;
		para4.title_id = 1;
		para4.ButtonName = "nolike";
		poplist.Add (para4);
		//关闭
		poppara para5 = new poppara ();
		para5.type = 3;
		para5.title_id = 2;
		para5.ButtonName = "close";
		poplist.Add (para5);
		
		PopupObj.Init (poplist);
	}
	//thanx
	public void ShowThanksPop ()
	{
		if (PopupObj != null) {			
			return;
		}
		// Unlike the rate prompt, this message has no platform, random or time gate; only an open
		// pop-up blocks it.
		PopupObj = stage.GetInstantiateObject ("PopAd") as Popup;
		addChild (PopupObj, false);
		ArrayList poplist = new ArrayList ();
		
		//添加背景
		poppara para1 = new poppara ();
		para1.type = 0;
		para1.title_id = 0;
		poplist.Add (para1);	
		//添加content
		poppara para2 = new poppara ();
		para2.type = 1;
		para2.title_id = 1;
		poplist.Add (para2);		
		//关闭
		poppara para5 = new poppara ();
		para5.type = 3;
		para5.title_id = 2;
		para5.ButtonName = "close";
		poplist.Add (para5);
		
		PopupObj.Init (poplist);
	}

	//查看推荐游戏
	public void viewTuijianApp ()
	{
		// The flag makes enableTuijian return false for this app id from then on.
		publicMethods.SaveIntPrefs (GameData.getInstance ().tujian_appId + "_tui", 1);
		if (GameConfig.Platform == Constant.IPHONE) {
			(GameData.getInstance ().GameInterface as IphoneInterface).OpenStoreApp (GameData.getInstance ().tujian_appId);
		} else {
			(GameData.getInstance ().GameInterface as AndroidInterface).OpenStoreApp (GameData.getInstance ().tujian_appId);
		}
		// The view is reported to the platform interface under Constant.WinsTuiType.
		GameData.getInstance ().GameInterface.SubmitTuiStatistics (GameData.getInstance ().tujian_appId, Constant.WinsTuiType);
	}

	//全局弹出窗口关闭
	public void PopUpCloseHandle (string ButtonName)
	{
		// The slot is cleared first so that "nolike" can open the thanks pop-up straight away,
		// since ShowThanksPop returns while PopupObj is set.
		PopupObj.Dispose ();
		PopupObj = null;
		if (ButtonName.Equals ("like")) {
			// Both answers mark the app as rated in memory and in prefs, so ShowPopUpRate never
			// shows again. "like" then opens the store rating page through the iPhone interface.
			GameData.getInstance ().Rated = 1;
			publicMethods.SaveIntPrefs ("Rated", 1);
			(GameData.getInstance ().GameInterface as IphoneInterface).OpenRatePage ();
		} else if (ButtonName.Equals ("nolike")) {
			GameData.getInstance ().Rated = 1;
			publicMethods.SaveIntPrefs ("Rated", 1);
			ShowThanksPop ();
		} else if (ButtonName.Equals ("view")) {
			viewTuijianApp ();
		} else if (ButtonName.Equals ("close")) {
		}
	}

	public bool enableTuijian ()
	{
		// The recommendation needs both an icon name and an app id, and is refused once viewed.
		if (GameData.getInstance ().tujian_icon.Equals (string.Empty) || GameData.getInstance ().tujian_appId.Equals (string.Empty)) {
			return false;
		}
		if (publicMethods.ReadIntPrefs (GameData.getInstance ().tujian_appId + "_tui", 0) == 1) {
			return false;
		}
		return true;
	}

	public bool EnablePopTui ()
	{
		if (GameData.getInstance ().NetAvailable == 0) {
			return false;
		}		
		// Uses its own prefs key and Constant.PopTuiTime, so this prompt is throttled separately
		// from the rate prompt. Like EnablePopRate, returning true stamps the time.
		int LastPopRateTime = publicMethods.ReadIntPrefs ("LastPopTuiTimes", 0);
		int CurTime = publicMethods.GetTimes ();
		if (CurTime - LastPopRateTime >= Constant.PopTuiTime) {
			publicMethods.SaveIntPrefs ("LastPopTuiTimes", CurTime);
			return true;
		} else {
			return false;
		}
	}

	//下载推荐游戏icon
	public void DownLoadTuijianIcon (string IconName)
	{
		// Only one download runs at a time. Both completion and error dispose the loader and clear
		// the field, which lets the next call retry.
		if (DownLoadHttp == null) {
			DownLoadHttp = stage.GetObject ().gameObject.AddComponent<UHttp> ();
			DownLoadHttp.transform.parent = transform;
			DownLoadHttp.addEventListener (UHttp.EVENT_HTTP_LOADCOMPLETE, DownLoadCompletedHandle);
			DownLoadHttp.addEventListener (UHttp.EVENT_HTTP_ERROR, DownloadErrorHandle);	
			DownLoadHttp.Read (IconName + ".png", UHttp.image, true, false, Constant.ImageServiceHost + Constant.image_Path);
		}
	}

	public void DownLoadCompletedHandle ()
	{
		DownLoadHttp.Dispose ();
		DownLoadHttp = null;
	}

	public void DownloadErrorHandle ()
	{
		DownLoadHttp.Dispose ();
		DownLoadHttp = null;
	}

	//展示推荐游戏
	public void showTuijianApp (bool Show)
	{
		if (!enableTuijian ()) {
			return;
		}
		// A missing icon starts a download and returns, so the prompt can appear only on a later
		// call once the file exists.
		if (!UHttp.CheckLocalFile (GameData.getInstance ().tujian_icon + ".png")) {
			DownLoadTuijianIcon (GameData.getInstance ().tujian_icon);
			return;
		}
		if (GameData.IsDebug) {
			print ("showTuijianApp============" + GameData.getInstance ().RateAppId + "====" + GameData.getInstance ().Rated + "===" + GameData.getInstance ().tuijian_Rate);
		}
		if (PopupObj != null) {			
			return;
		}

		if (!Show) {
			int r = UnityEngine.Random.Range (0, 10);
			if (r >= GameData.getInstance ().tuijian_Rate) {
				return;
			}
		}
		// The time gate comes last so that calls rejected by the earlier checks do not use up the
		// waiting period.
		if (!EnablePopTui ()) {
			return;
		}
		
		PopupObj = stage.GetInstantiateObject ("PopAd") as Popup;
		addChild (PopupObj, false);
		ArrayList poplist = new ArrayList ();
		
		//添加背景
		poppara para1 = new poppara ();
		para1.type = 0;
		para1.title_id = 2;
		poplist.Add (para1);	
		//添加content
		poppara para2 = new poppara ();
		// Content type 4 is used only by this prompt and carries no title_id.
		para2.type = 4;
		poplist.Add (para2);
		//添加查看按钮
		poppara para3 = new poppara ();
		para3.type = 2;
		para3.title_id = 3;
		para3.ButtonName = "view";
		poplist.Add (para3);
		//关闭
		poppara para5 = new poppara ();
		para5.type = 3;
		para5.title_id = 2;
		para5.ButtonName = "close";
		poplist.Add (para5);
		
		PopupObj.Init (poplist);
	}
	//绘制图形
	public void GLdraw ()
	{
	}

	//显示文字动画
	public void ShowTip (string fontName, string text, Hashtable fontPara = null)
	{
		// The tip container is created once, added to this page, and reused.
		if (TipContainer == null) {
			TipContainer = stage.GetObject ().gameObject.AddComponent<DisplayObjectContainer> ();
			TipContainer.name = "TipContainer";
			addChild (TipContainer, true);
		}
		
		// Only one tip can show at a time; further calls do nothing while it is open.
		if (!WindowsBase.ContainWindow (Tip.WindowId)) {
			if (fontPara == null) {
				// These defaults apply only when the caller passes no parameters.
				fontPara = new Hashtable ();
				fontPara.Add ("offY", -15f);
				fontPara.Add ("fontWidth", 24f);
				fontPara.Add ("sortLayer", "win");
				fontPara.Add ("sortId", 21);
				fontPara.Add ("scale", 0.9f);
				fontPara.Add ("rowWidth", 1000f);
				fontPara.Add ("align", ImageText.alignCenter);
			}
			Tip _Tip = stage.GetInstantiateObject ("Tip") as Tip;		
			TipContainer.addChild (_Tip, false);
			if (GameData.getInstance ().ScreenMode == Constant.LANDSCAPE) {
				// In landscape the whole container is raised by 100.
				TipContainer.y = -100f;
			}
			_Tip.Init (fontName, text, fontPara);
		}
	}

	public void Dispose ()
	{
		//销毁上一个界面
		ScreenAdaptation.canDraw = false;
		ScreenAdaptation.curPage = null;
		base.Dispose ();
		Destroy (this.gameObject);	
		
	}

	void OnDestroy ()
	{
		// Runs Dispose when the object is destroyed while the inherited deleted flag is still
		// false.
		if (!deleted) {
			Dispose ();
		}
	}
}
