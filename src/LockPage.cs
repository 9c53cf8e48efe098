/*
 * Builds a screen that asks the player to download the game, with feedback, download and
 * more-games buttons. OnInit places the buttons and text for the screen margins. OnShow attaches
 * the click handlers once. The download handler opens a web URL built from GameData's packId, and
 * the more handler shows other games.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core;
using Welrotec.Core.Fonts;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

public class LockPage : PageInterface
{
	public TweenButton FeedBackBtn;
	
	public SimpleButton DownButtom;
	public SimpleButton MoreButtom;

	//interface method
	public void OnInit(int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);
		
		addChildAdapte(FeedBackBtn,false);
		addChildAdapte(DownButtom,false);
		addChildAdapte(MoreButtom,false);
		
		// Both bottom buttons move up by half the clip height, and the more button also moves
		// right by the clip width.
		DownButtom.y = DownButtom.y-ScreenAdaptation.clip_flash_height/2;
		MoreButtom.y = MoreButtom.y-ScreenAdaptation.clip_flash_height/2;
		MoreButtom.x = MoreButtom.x+ScreenAdaptation.clip_flash_width;
				
		DisplayObjectContainer txtContainer = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		addChildAdapte(txtContainer,false);
		// The message block starts at 240,220 and shifts left by the clip width to stay centred.
		txtContainer.x = 240;
		txtContainer.y = 220;
		
		//屏幕调整
		txtContainer.x = txtContainer.x-ScreenAdaptation.clip_flash_width;
			
		Hashtable hashData;
		ImageText txt = stage.GetInstantiateObject("Font") as ImageText;
		
		txtContainer.addChild(txt,true);
		
		hashData = new Hashtable();
		hashData.Add("offY", -20f);
		hashData.Add("fontWidth", 17f);
		hashData.Add("sortLayer","win");
		hashData.Add("sortId",1);
		hashData.Add("rowWidth", 360f);
		hashData.Add("rowHeight", 36f);
		hashData.Add("align", ImageText.alignCenter);
		
		string str = "Please download from google play!!";
		txt.Init("font1", str, hashData);
		
		ImageText txt_more = stage.GetInstantiateObject("Font") as ImageText;
		addChild(txt_more,true);
		
		hashData = new Hashtable();
		
		hashData.Add("offY", -15f);
		hashData.Add("fontWidth", 18f);
		hashData.Add("sortLayer","win");
		hashData.Add("sortId",2);
		hashData.Add("scale", 1f);
		hashData.Add("align", ImageText.alignCenter);
		
		txt_more.Init("font1", "Download", hashData);
		
		// Each caption is placed at its button's adjusted position: "Download" on DownButtom and
		// "More Game" on MoreButtom.
		txt_more.x = DownButtom.x;
		txt_more.y = DownButtom.y;
		
		ImageText txt_down = stage.GetInstantiateObject("Font") as ImageText;
		addChild(txt_down,true);
		
		hashData = new Hashtable();
		
		hashData.Add("offY", -15f);
		hashData.Add("fontWidth", 18f);
		hashData.Add("sortLayer","win");
		hashData.Add("sortId",2);
		hashData.Add("scale", 1f);
		hashData.Add("align", ImageText.alignCenter);
		
		txt_down.Init("font1", "More Game", hashData);
		
		txt_down.x = MoreButtom.x;
		txt_down.y = MoreButtom.y;
		
	}
	
	public void OnShow(Hashtable Para)
	{
		// Guarded by init, so listeners are added once however often the page is shown.
		if(!init)
		{
			PageName = "MenuPage";
			
			init = true;
			base.OnShow(Para);
			FeedBackBtn.addEventListener(MouseEvent.MOUSE_UP,FeedBackHandle);
			
			MoreButtom.addEventListener(MouseEvent.MOUSE_UP,MoreHandle);
			DownButtom.addEventListener(MouseEvent.MOUSE_UP,DownHandle);
		}
	}

	public void feedbackhandle()
	{
		Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
	}
	
	public void MoreHandle()
	{
		Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
		GameData.getInstance().ShowMoreGame();
	}
	
	public void DownHandle()
	{
		Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
		// packId from GameData is passed to OpenWebUrl.
		GameData.getInstance().OpenWebUrl(GameData.getInstance().packId);
	}
	
	//desotry object
	public new void Dispose()
	{
		// Listeners are cleared before the base teardown and destroying the GameObject.
		clearEvents();
		base.Dispose();
		Destroy(gameObject);
	}
	
	private void OnDestroy()
	{
		if(!deleted)
		{
			Dispose();
		}
	}
}
