/*
 * Shows a floating promotion for another app. Start clips the text area to a 120 by 25 rectangle,
 * hides everything and calls CheckImage. When CanShow allows it, CheckImage attaches a UHttp
 * loader that fetches the icon image. On completion the texture goes onto ImageAnim, a looping
 * scale pulse is set up, the optional app info text is built, and loadAds becomes true.
 * ShowFlowAds and HideFlowAds only change visibility after that load. A press opens the store page
 * and saves a per-app preference, after which CanShow stays false.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Display.Anim;
using Welrotec.Core.Fonts;

public class FlowAds : DisplayObject {
	private UHttp Http;
	public MoveImageTxt Fonts_link;
	public SimpleButton Btn;
	public AnimScale ImageAnim;
	public DisplayObjectContainer appInfo;
	
	[HideInInspector]
	public bool loadAds = false;
	// Use this for initialization
	void Start () {
		// The mask limits the app info text to a 120 by 25 area.
		appInfo.mask.type = SpriteMask.Type.Rectangle ;
		appInfo.mask.size2 = new Vector2(120f,25f);
		ShowApp(false);
		CheckImage();
	}
	
	public void Init()
	{
		
	}
	
	
	public void CheckImage(){
		if(CanShow()){
			Http = stage.GetObject().gameObject.AddComponent<UHttp>();
			Http.transform.parent = transform;
			Http.addEventListener(UHttp.EVENT_HTTP_LOADCOMPLETE,loadCompletedHandle);
			Http.addEventListener(UHttp.EVENT_HTTP_ERROR,loadErrorHandle);
			Http.Read(GameData.getInstance().flowtujian_icon + ".png", UHttp.image, true, false, Constant.ImageServiceHost + Constant.image_Path);
		}
	}
	
	public void loadCompletedHandle(){
		ImageAnim.GetComponent<Renderer>().sortingLayerName = "FlowAd";
		ImageAnim.GetComponent<Renderer>().material.mainTexture = Http.GetTexture();
		Hashtable para = new Hashtable();
		para.Add("isLoop",true);
		// With a source scale of 1 the pulse goes 1 to 1.08, back to 1, down to 0.88 and back,
		// repeating because isLoop is true.
		para.Add("ScaleBig",0.08f);
		para.Add("ScaleSmall",0.12f);
		ImageAnim.Init(para);
		
		// The text line is only built when flowAppInfo is non-empty; the image is shown either
		// way.
		if(!GameData.getInstance().flowAppInfo.Equals(string.Empty)){
			MoveImageTxt app = (MoveImageTxt)Instantiate(Fonts_link);
			appInfo.addChild(app);
			Hashtable para2 = new Hashtable();
			para2.Add("fontWidth",17f);
			para2.Add("sortLayer","FlowAd");
			para2.Add("sortId",1);
			para2.Add("scale",0.7f);
			para2.Add("textshowwidth",120f);
			app.Init("font1",GameData.getInstance().flowAppInfo,para2);
		}
		loadAds = true;
	}
	
	public void UpdateFlowInfo(){
		// Children are removed from the last index down, so each removal leaves the indices still
		// to be visited unchanged.
		for(int i = appInfo.numChildren - 1; i >= 0; i--){
			appInfo.removeChildAt(i);
		}
		MoveImageTxt app = (MoveImageTxt)Instantiate(Fonts_link);
		appInfo.addChild(app);
		Hashtable para2 = new Hashtable();
		para2.Add("fontWidth",17f);
		para2.Add("sortLayer","FlowAd");
		para2.Add("sortId",1);
		para2.Add("scale",0.7f);
		para2.Add("textshowwidth",120f);
		app.Init("font1",GameData.getInstance().flowAppInfo,para2);
	}
	
	public void ShowFlowAds(float xx,float yy){
		// Before loading completes, a call only retries the download, and only if no loader has
		// been created yet. After loading, the ad stays hidden while the network is flagged
		// unavailable.
		if(loadAds){
			if (GameData.getInstance().NetAvailable == 0) {
				return;
			}
			SetFlashPostion(xx,yy);
			ShowApp(true);
		}else{
			if(Http == null){
				CheckImage();
			}
		}
	}
	
	public void HideFlowAds(){
		if(loadAds){
			ShowApp(false);
		}
	}
	
	
	public void loadErrorHandle(){
		
	}
	
	public void PressFlowAdsHandle()
	{
		stage.Sound.PlaySound (GameConfig.ButtonClip, 1.0f, 0f, 0f);
		if (GameConfig.Platform == Constant.IPHONE) {
			(GameData.getInstance().GameInterface as IphoneInterface).OpenStoreApp (GameData.getInstance ().flowtui_appleId);
		} else {
			(GameData.getInstance().GameInterface as AndroidInterface).OpenStoreApp (GameData.getInstance ().flowtui_appleId);
		}
		HideFlowAds ();
		// Http is already set, so after this later ShowFlowAds calls neither show the ad again nor
		// reload it.
		loadAds = false;
		// The "<appId>_flowtui" preference set to 1 makes CanShow refuse this app from now on.
		publicMethods.SaveIntPrefs(GameData.getInstance().flowtui_appleId + "_flowtui",1);
		GameData.getInstance().GameInterface.SubmitTuiStatistics (GameData.getInstance().flowtui_appleId,Constant.FlowTuiType);
	}
	
	
	public bool CanShow(){
		// All of these must hold: an icon name and app id are set, the app was not already
		// pressed, and the network is not flagged unavailable.
		if(GameData.getInstance().flowtujian_icon.Equals(string.Empty) || GameData.getInstance().flowtui_appleId.Equals(string.Empty)){
			return false;
		}
		if(publicMethods.ReadIntPrefs(GameData.getInstance().flowtui_appleId + "_flowtui", 0) == 1){
			return false;
		}
		if (GameData.getInstance().NetAvailable == 0) {
			return false;
		}
		return true;
	}
	
	void ShowApp(bool Show)
	{
		appInfo.visible = Show;
		// The press listener is attached only while visible and removed on hide, so a hidden ad
		// does not react to presses.
		if (Show) {
			Btn.visible = true;
			Btn.addEventListener(MouseEvent.MOUSE_UP,PressFlowAdsHandle);
			ImageAnim.RunAnim(false);
			ImageAnim.visible = true;
		} else {
			ImageAnim.StopAnim();
			ImageAnim.visible = false;
			Btn.removeEventListener(MouseEvent.MOUSE_UP,PressFlowAdsHandle);
			Btn.visible = false;
		}
	}
}
