/*
 * Message row for Popup: it picks message[title_id] and offsets it like the title row. A height of
 * 40 gives 40/3 = 13 by integer division, then 13/200*4 = 0.26 down.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

public class wintopMess : DisplayObject {
	
	public GameObject[] message;
	
	[HideInInspector]
	public int height = 40;
	
	public void init(Hashtable para){
		
		int message_id = (int)para["title_id"];
		
		GameObject tmp_message = Object.Instantiate(message[message_id]) as GameObject;
		tmp_message.transform.parent = transform;
		tmp_message.transform.position = new Vector3(transform.position.x+1.1f,transform.position.y-(height/3)/200f*4,transform.position.z);
		
	}
	
	public void Dispose(){
		GameObject.Destroy(gameObject);
	}
	
}
