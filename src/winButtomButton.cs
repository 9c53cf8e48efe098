/*
 * Bottom button row for Popup: init places a copy of title[title_id] as a child, 1.1 units right
 * and height/200 down (0.2 for a height of 40). A mouse-up on ButtonBG passes ButtonName to
 * Popup_Root.DoButtonHandle, which hides the popup, so Popup_Root must be set before any click.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

public class winButtomButton : DisplayObject {
	
	[HideInInspector]
	public Popup Popup_Root;
	
	private string ButtonName;
	
	public GameObject[] title;
	
	public SimpleButton ButtonBG;
	
	[HideInInspector]
	public int height = 40;
	
	public void init(Hashtable para){
		
		ButtonName = para["ButtonName"] as string;
		int title_id = (int)para["title_id"];
		
		GameObject tmp_title = Object.Instantiate(title[title_id]) as GameObject;
		tmp_title.transform.parent = transform;
		tmp_title.transform.position = new Vector3(transform.position.x+1.1f,transform.position.y-(height/200f),transform.position.z);
		
		ButtonBG.addEventListener(Welrotec.Core.Events.MouseEvent.MOUSE_UP,ButtonHandle);
	}
	
	private void ButtonHandle(){
		Popup_Root.DoButtonHandle(ButtonName);
	}
	
	public void Dispose(){
		Popup_Root = null;
		GameObject.Destroy(gameObject);
	}
	
}
