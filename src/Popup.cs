/*
 * Builds a centered popup from a list of row descriptions, stacking one prefab row per entry, then
 * opens it through WindowsBase. Button rows keep a reference back to the popup. A click calls
 * DoButtonHandle, and the button name travels through HideWindow to WindowsOut and on to
 * root.PopUpCloseHandle. Dispose tears down each row before the base window.
 */
using UnityEngine;
using System.Collections;

public class Popup : WindowsBase {
	
	public wintop wintop_link;
	public wintopMess wintopMess_link;
	public wincenterbutton wincenterbutton_link;
	public winButtomButton winButtomButton_link;
	public winImageload winImageload_link;

	private int window_height;

	private int window_width = 220;

	private float init_x;
	private float init_y;
	
	private ArrayList ObjAry;
	
	public void Init(ArrayList popAry){
		
		// The collider spans the whole clip area, not just the popup art.
		gameObject.GetComponent<BoxCollider2D>().size = new Vector2(CoordinateSystem.Unity_Clip_Width, CoordinateSystem.Unity_Clip_Height);

		ObjAry = new ArrayList();
		// Each type (0 title, 1 message, 2 center button, 3 bottom button, 4 image) instantiates
		// its prefab at the running height init_y and then adds that row's height; entries with
		// any other type are skipped.
		for(int i=0; i<popAry.Count; i++){
			poppara para = popAry[i] as poppara;
			if(para.type == 0){
				wintop tmp_title = GameObject.Instantiate(wintop_link) as wintop;
				addChild(tmp_title,true);
				tmp_title.y = init_y;
				init_y = init_y + tmp_title.height;
				
				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id",para.title_id);
				tmp_title.init(tmp_para);
				
				ObjAry.Add(tmp_title);	
			}
			else if(para.type == 1){
				wintopMess tmp_title = GameObject.Instantiate(wintopMess_link) as wintopMess;
				addChild(tmp_title,true);
				tmp_title.y = init_y;
				init_y = init_y + tmp_title.height;
				
				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id",para.title_id);
				tmp_para.Add("ButtonName",para.ButtonName);
				tmp_title.init(tmp_para);
				
				ObjAry.Add(tmp_title);	
			}
			else if(para.type == 2){
				wincenterbutton tmp_title = GameObject.Instantiate(wincenterbutton_link) as wincenterbutton;
				addChild(tmp_title,true);
				tmp_title.y = init_y;
				init_y = init_y + tmp_title.height;
				
				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id",para.title_id);
				tmp_para.Add("ButtonName",para.ButtonName);
				// Set before init so the row's click handler has a popup to call.
				tmp_title.Popup_Root = this;
				tmp_title.init(tmp_para);
				
				ObjAry.Add(tmp_title);	
			}
			else if(para.type == 3){
				winButtomButton tmp_title = GameObject.Instantiate(winButtomButton_link) as winButtomButton;
				addChild(tmp_title,true);
				tmp_title.y = init_y;
				init_y = init_y + tmp_title.height;
				
				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id",para.title_id);
				tmp_para.Add("ButtonName",para.ButtonName);
				tmp_title.Popup_Root = this;
				tmp_title.init(tmp_para);
				
				ObjAry.Add(tmp_title);
			}
			else if(para.type == 4){
				winImageload tmp_title = GameObject.Instantiate(winImageload_link) as winImageload;
				addChild(tmp_title,true);
				tmp_title.y = init_y;
				init_y = init_y + tmp_title.height;
				
				Hashtable tmp_para = new Hashtable();
				tmp_title.init(tmp_para);
				
				ObjAry.Add(tmp_title);	
			}
		}
		
		// Centers the stack: x moves left by half of 220, and y moves by half the total height
		// rounded up. Rows of 42, 35 and 40 (117 in total) sit at 0, 42 and 77 and move to -59,
		// -17 and 18.
		for(int i=0; i<ObjAry.Count; i++){
			Welrotec.Core.Display.DisplayObject tmp_title = ObjAry[i] as Welrotec.Core.Display.DisplayObject;
			tmp_title.x = tmp_title.x - window_width/2;
			tmp_title.y = tmp_title.y - Mathf.Ceil(init_y/2);
		}
		
		easetype = Welrotec.Core.Display.Sprite.EaseType.easeOutBack;
		// No id is given, so the popup takes a random pooled id.
		base.Init();
	}
	
	
	public void DoButtonHandle(string Name){
		// Name is handed to HideWindow, which passes it on as the Type that WindowsOut receives.
		easetype = Welrotec.Core.Display.Sprite.EaseType.easeInBack;
		HideWindow(Name);
	}
	
	protected void WindowsOut(string Type){
		root.PopUpCloseHandle(Type);
	}
	
	public void Dispose(){
		for(int i=0;i<ObjAry.Count;i++){
			if(ObjAry[i] is wintop){
				wintop tmp = ObjAry[i] as wintop;
				tmp.Dispose();
			}
			else if(ObjAry[i] is wintopMess){
				wintopMess tmp = ObjAry[i] as wintopMess;
				tmp.Dispose();
			}
			else if(ObjAry[i] is wincenterbutton){
				wincenterbutton tmp = ObjAry[i] as wincenterbutton;
				tmp.Dispose();
			}
			else if(ObjAry[i] is winButtomButton){
				winButtomButton tmp = ObjAry[i] as winButtomButton;
				tmp.Dispose();
			}
			else if(ObjAry[i] is winImageload){
				winImageload tmp = ObjAry[i] as winImageload;
				tmp.Dispose();
			}
		}
		ObjAry = null;
		base.Dispose();
		GameObject.Destroy(gameObject);
	}
	
}
