/*
 * Image row for Popup: init adds a UHttp component and requests the png named by GameData's
 * tujian_icon from the image host and path. On success the loaded texture goes onto the Images
 * renderer on sorting layer winAd, order 1. On an error Images keeps its previous look. Dispose
 * releases the loader.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

public class winImageload : DisplayObject {
	
	[HideInInspector]
	public Popup Popup_Root;
	
	private UHttp Http;
	
	public GameObject Images;
	
	[HideInInspector]
	public int height = 80;
	
	public void init(Hashtable para){

		Http = stage.GetObject().gameObject.AddComponent<UHttp>();

		Http.transform.parent = transform;
		Http.addEventListener(UHttp.EVENT_HTTP_LOADCOMPLETE,loadCompletedHandle);
		Http.addEventListener(UHttp.EVENT_HTTP_ERROR,loadErrorHandle);
		Http.Read(GameData.getInstance().tujian_icon + ".png", UHttp.image, true, false, Constant.ImageServiceHost+Constant.image_Path);
	}
	
	public void loadCompletedHandle(){
		Images.GetComponent<Renderer>().sortingLayerName = "winAd";
		Images.GetComponent<Renderer>().sortingOrder = 1;
		Images.GetComponent<Renderer>().material.mainTexture = Http.GetTexture();
	}
	
	public void loadErrorHandle(){
		
	}
	
	public void Dispose(){
		Http.Dispose();
		Http = null;
		Popup_Root = null;
		GameObject.Destroy(gameObject);
	}
	
}
