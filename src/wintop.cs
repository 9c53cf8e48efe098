/*
 * Title row for Popup: init places a copy of title[title_id] as a child 1.1 units right and down
 * by (height/3)/200*4. Integer division comes first, so a height of 42 gives 14/200*4 = 0.28.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

public class wintop : DisplayObject {
	
	public GameObject[] title;
	
	[HideInInspector]
	public int height = 42;
	
	public void init(Hashtable para){
		
		int title_id = (int)para["title_id"];
		
		GameObject tmp_title = Object.Instantiate(title[title_id]) as GameObject;
		tmp_title.transform.parent = transform;
		tmp_title.transform.position = new Vector3(transform.position.x+1.1f,transform.position.y-(height/3)/200f*4,transform.position.z);
		
	}
	
	public void Dispose(){
		GameObject.Destroy(gameObject);
	}
	
}
