/*
 * Drives the level-select screen, which lays out levels in pages, one page per entry of
 * LevelConfig.map, and slides between those pages. OnShow runs once: it takes the level list from
 * GameConfig.levelList, or fills it from GameConfig.LocalConfig and then an HTTP read, and then
 * calls Init. Init builds roadParent and the "you" icon, then calls flipPage, which builds a page
 * container of thumbs and path points. flipPage then either finishes at once or tweens roadParent
 * sideways. ChangePageComplete disposes the previous page and may walk the icon from the last
 * played level to the current one. flipReady blocks new flips until that is done.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Events;
using LitJson;

public class LevelPage : PageInterface
{
	/// <summary>
	/// Created only when the level list has to be fetched in ReadLocalWebJson.
	/// </summary>
	private UHttp Http;
	
	public LevelSelectThume selectThume_link;
	public SelectPointBase selectPoint_link;
	public LevelIcon YouIcon_link;
	public LevelLock PageLock_link;
	
	public SimpleButton flipPrev;
	public SimpleButton flipNext;

	public SimpleButton BackButton;
	public DisplayObjectContainer BackTxt;
	
	public SimpleButton MoreButton;
	public DisplayObjectContainer MoreTxt;
	
	public DisplayObjectContainer LevelTitleTxt;
	
	public DisplayObjectContainer YouHighTxt;
	public GameScoreScript levelHighScore;
	
	private LevelIcon YouIconObject;
	//flip
	private DisplayObjectContainer roadParent;//flip page
	/// <summary>
	/// The page being shown; beforepageObject holds the outgoing page until ChangePageComplete
	/// disposes it.
	/// </summary>
	private DisplayObjectContainer curentpageObject;
	private DisplayObjectContainer beforepageObject;
	
	/// <summary>
	/// Thumbs and points of the current page in creation order; before_pos and current_pos are
	/// 1-based positions in this list.
	/// </summary>
	private ArrayList SelectObj_ary;
	private ArrayList BeforeSelectObj_ary;
	
	private int map_id = -1;
	private int start_id = -1;
	private int end_id = -1;
	private int before_pos = -1;
	private int current_pos = -1;
	
	private bool nextEnable;
	private bool prevEnable;
	
	/// <summary>
	/// False from the start of flipPage until the page tween and any icon walk have finished;
	/// NextPage and PrevPage ignore input meanwhile.
	/// </summary>
	private bool flipReady;
	/// <summary>
	/// Set when the icon has been placed on the page being built, so only the first matching thumb
	/// places it.
	/// </summary>
	private bool faceShow;
	
	private float ThumeMove_x;
	private float maxClip_x = 80;
	
	//click Button event
	public void MoreHandle()
	{
		stage.Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
		GameData.getInstance().ShowMoreGame();
	}
	
	public void PrevPageHandle()
	{
		stage.Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
		PrevPage();
	}
	
	public void NextPageHandle()
	{
		stage.Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
		NextPage();
	}
	
	public void BackMenuHandle()
	{
		stage.Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
		// Removing the listener first means a second tap cannot start the menu transition again.
		BackButton.removeEventListener(MouseEvent.MOUSE_UP,BackMenuHandle);
		
		stage.BackToPage(GameConfig.MENU_INDEX);
	}

	//interface method
	public void OnInit(int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);
		
		addChild(BackButton,false);
		addChild(flipPrev,false);
		addChildAdapte(flipNext,false);
		
		Hashtable hashData;
		ImageText back_txt = stage.GetInstantiateObject("Font") as ImageText;
		BackTxt.addChild(back_txt,true);
		hashData = new Hashtable();
		
		hashData.Add("offY", -14f);
		hashData.Add("fontWidth", 16f);
		hashData.Add("sortLayer","GroundLayer");
		hashData.Add("sortId",9);
		hashData.Add("scale", 0.9f);
		hashData.Add("align", ImageText.alignCenter);
		back_txt.Init("font1", "Back", hashData);
		
		ImageText more_txt = stage.GetInstantiateObject("Font") as ImageText;
		MoreTxt.addChild(more_txt,true);
		hashData = new Hashtable();
		
		hashData.Add("offY", -14f);
		hashData.Add("fontWidth", 16f);
		hashData.Add("sortLayer","GroundLayer");
		hashData.Add("sortId",9);
		hashData.Add("scale", 0.9f);
		hashData.Add("align", ImageText.alignCenter);
		more_txt.Init("font1", "More", hashData);
		
		ImageText leveltitle_txt = stage.GetInstantiateObject("Font") as ImageText;
		LevelTitleTxt.addChild(leveltitle_txt,true);
		hashData = new Hashtable();
		
		hashData.Add("offY", -14f);
		hashData.Add("fontWidth", 16f);
		hashData.Add("sortLayer","GroundLayer");
		hashData.Add("sortId",9);
		hashData.Add("align", ImageText.alignCenter);
		leveltitle_txt.Init("font1", "LEVEL SELECT", hashData);
		
		ImageText like_txt = stage.GetInstantiateObject("Font") as ImageText;
		YouHighTxt.addChild(like_txt,true);
		hashData = new Hashtable();
		
		hashData.Add("offY", -14f);
		hashData.Add("fontWidth", 16f);
		hashData.Add("sortLayer","GroundLayer");
		hashData.Add("sortId",9);
		hashData.Add("scale", 0.9f);
		hashData.Add("align", ImageText.alignCenter);
		like_txt.Init("font1", "HighScore:", hashData);

		if(levelHighScore != null)
		{
			levelHighScore.init();
		}

		flipPrev.addEventListener(MouseEvent.MOUSE_UP,PrevPageHandle);
		flipNext.addEventListener(MouseEvent.MOUSE_UP,NextPageHandle);
		BackButton.addEventListener(MouseEvent.MOUSE_UP,BackMenuHandle);
		
		MoreButton.addEventListener(MouseEvent.MOUSE_UP,MoreHandle);
		
		// Landscape thumbs are shifted by this amount, e.g. maxClip_x 80 with a clip width of 30
		// moves every thumb 50 to the right.
		if(GameData.getInstance().ScreenMode == Constant.LANDSCAPE)
		{
			ThumeMove_x = maxClip_x - ScreenAdaptation.clip_flash_width;
		}
		
		// Flip arrows stay hidden until Init has levels to page through.
		flipPrev.gameObject.SetActive(false);
		flipNext.gameObject.SetActive(false);
	}
			
	public void OnShow(Hashtable Para)
	{
		// Guarded by init, so the level list is loaded and the first page built only on the first
		// show.
		if(!init)
		{
			init = true;
			base.OnShow(Para);
			PageName = "LevelPage";
			
			if(!GameData.getInstance().needloadWeb_Config)//不使用网页配置
			{
				//如果不使用网页配置
				LevelConfig.total_level = GameConfig.levelList.Count;
			}
			
			// With no levels known, the local config is parsed as a resource list and then
			// replaced by the HTTP result; if the read fails, that local list is used.
			if(LevelConfig.total_level > 0)
			{
				Init();
			}
			else
			{
				//使用本地json配置内容
				AnalysisJson(GameConfig.LocalConfig,true);
				ReadLocalWebJson();
			}
		}
	}
	
	/// <summary>
	/// Replaces GameConfig.levelList with one entry per element of a JSON array; each element is
	/// cast to string, so the text must be an array of strings.
	/// </summary>
	public void AnalysisJson(string JsonTxt,bool isResources)
	{
		JsonData levels = JsonMapper.ToObject(JsonTxt);
		GameConfig.levelList.Clear();
		for(int i = 0; i < levels.Count; i++)
		{
			GameConfig.levelList.Add(new levelConfigUO { levelFile = (string)levels[i], isResources = isResources });
		}
	}	

	public void ReadLocalWebJson()
	{
		// The UHttp component reports back through loadCompletedHandle or loadErrorHandle, and
		// each of them calls Init.
		Http = stage.GetObject().gameObject.AddComponent<UHttp>();
		Http.transform.parent = transform;
		
		Http.addEventListener(UHttp.EVENT_HTTP_LOADCOMPLETE,loadCompletedHandle);
		Http.addEventListener(UHttp.EVENT_HTTP_ERROR,loadErrorHandle);
		Http.Read(GameData.getInstance().config_json_name,UHttp.json);
	}
	
	public void loadCompletedHandle(Welrotec.Core.Events.Event e)
	{
		EventData eData = e.data as EventData;
		
		AnalysisJson((string)eData.data,false);
		LevelConfig.total_level = GameConfig.levelList.Count;
		
		//重新初始化
		GameData.getInstance().ReInitLevelStarAry();
		GameData.getInstance().ReInitLevelScoreAry();
		// Star and score arrays are rebuilt after total_level changes, so they match the new level
		// count.
		LevelConfig.min_level = LevelConfig.total_level;
		
		if(GameData.IsDebug)
		{
			LevelConfig.current_level = LevelConfig.unlock_level = 8;
		}

		Init();
	}
	
	public void loadErrorHandle()
	{
		LevelConfig.total_level = GameConfig.levelList.Count;
		Init();
	}
			
	private void Init()
	{
		LevelConfig.SetMapLength();
		if(levelHighScore != null)
		{
			levelHighScore.setNumber(GameData.getInstance().getHighScore(GameData.getInstance().levelMode_Index));
		}
		
		// Every page container and the icon go under roadParent, so tweening roadParent.x moves
		// the old and new pages together.
		roadParent = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		roadParent.name = "roadParent";
		addChild(roadParent,true);
		
		flipPrev.gameObject.SetActive(true);
		flipNext.gameObject.SetActive(true);
		
		// The icon is a child of roadParent rather than of a page, so it survives page disposal
		// and its x must include the page offset.
		YouIconObject = (LevelIcon)Instantiate(YouIcon_link);
		roadParent.addChild(YouIconObject,true);
		YouIconObject.visible = false;
		YouIconObject.Init();
			
		//init first page
		flipPage("init");
	}
	
	/// <summary>
	/// type is "init", "next" or "prev". Any other value leaves start_end_str empty, and int.Parse
	/// then throws.
	/// </summary>
	private void flipPage(string type)
	{
		flipReady = false;
		//old
		beforepageObject = curentpageObject;
		curentpageObject = null;
		
		//old collider
		BeforeSelectObj_ary = SelectObj_ary;
		SelectObj_ary = null;
		
		//new
		curentpageObject = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		roadParent.addChild(curentpageObject,true);
		
		//new collider
		SelectObj_ary = new ArrayList();
		
		string start_end_str = string.Empty;
		if(type.Equals("init"))
		{
			start_end_str = getMapInfo(LevelConfig.current_level);
		}
		else if(type.Equals("next"))
		{
			// The incoming page starts one clip width to the right; the tween later brings it to
			// the view, and prev mirrors this on the left.
			curentpageObject.x = CoordinateSystem.Flash_Clip_width;
			start_end_str = getMapInfo(end_id+1);
		}
		else if(type.Equals("prev"))
		{
			start_end_str = getMapInfo(start_id-1);
			curentpageObject.x = -CoordinateSystem.Flash_Clip_width;
		}
		// getMapInfo returns "map|start|end", e.g. "1|11|22" for the second map holding levels 11
		// to 22.
		string[] start_end = start_end_str.Split('|');
		
		map_id = int.Parse(start_end[0]);
		start_id = int.Parse(start_end[1]);
		end_id = int.Parse(start_end[2]);
		
		// Arrows show only when a level exists before start_id or after end_id.
		prevEnable = start_id > 1;
		nextEnable = end_id < LevelConfig.total_level;
		
		ArrayList tmp_Ary = LevelConfig.map[map_id] as ArrayList;
		
		int total_len = tmp_Ary.Count;
		
		for(int i = 0; i < total_len; i++)
		{
			// Map entry i belongs to level start_id+i. Its string holds x|y pairs: the first pair
			// is the level thumb, and the later pairs are path points toward the next level.
			int index = start_id+i;
			if(index <= LevelConfig.total_level)
			{
				//计算坐标
				string thume_pos_ary_str = (string)tmp_Ary[i];
				string[] thume_pos_ary = thume_pos_ary_str.Split('|');
				
				for(int j = 0; j < thume_pos_ary.Length; j+=2)
				{
					float xx = 0,yy = 0;
					// Portrait subtracts the clip margins; landscape adds only the ThumeMove_x
					// shift.
					if(GameData.getInstance().ScreenMode == Constant.PORTRAIT)
					{
						xx = float.Parse(thume_pos_ary[j]) - ScreenAdaptation.clip_flash_width;
	        			yy = float.Parse(thume_pos_ary[j+1])- ScreenAdaptation.clip_flash_height;
					}
					else
					{
						xx = float.Parse(thume_pos_ary[j]) + ThumeMove_x;
	        			yy = float.Parse(thume_pos_ary[j+1]);
					}
					
					if(j == 0)
					{
						//pic
						LevelSelectThume thume = (LevelSelectThume)Instantiate(selectThume_link);
						curentpageObject.addChild(thume,true);
						
						thume.SetFlashPostion(xx,yy);
						thume.init(index);
						SelectObj_ary.Add(thume);
						
						//找坐标start
						if(!faceShow && LevelConfig.before_level != -1 && index == LevelConfig.before_level
							&& (LevelConfig.current_level-LevelConfig.before_level == 1)
							&& (LevelConfig.current_level >= start_id && LevelConfig.current_level <= end_id))
						{
							// Case one: the player has just advanced one level, and both levels
							// are on this page. The icon starts at the previous level's thumb, and
							// before_pos marks where the walk begins.
							faceShow = true;
							before_pos = SelectObj_ary.Count;
							
							YouIconObject.visible = true;
							YouIconObject.beforeX = thume.x;
							// beforeX keeps the page-local x. During a slide, the page offset
							// (±Flash_Clip_width) is added because the icon lives in roadParent.
							YouIconObject.x = thume.x+curentpageObject.x;
							YouIconObject.y = thume.y-40;
						}
						else if(!faceShow && index == LevelConfig.current_level)
						{
							// Case two: the icon goes directly on the current level if the step
							// was not one level, or if the previous level is on another page.
							if(LevelConfig.current_level-LevelConfig.before_level != 1
								|| (LevelConfig.current_level-LevelConfig.before_level == 1
									&& (LevelConfig.before_level < start_id || LevelConfig.before_level > end_id)))
							{
								faceShow = true;
								
								YouIconObject.visible = true;
								
								YouIconObject.beforeX = thume.x;
								YouIconObject.x = thume.x+curentpageObject.x;
								YouIconObject.y = thume.y-40;
							}
						}
						
						// current_pos is recorded even when the icon is not animated; it is then
						// reset in ChangePageComplete.
						if(index == LevelConfig.current_level)
						{
							current_pos = SelectObj_ary.Count;
						}
						//找坐标end
						
						if(index == LevelConfig.total_level && i < total_len)
						{
							// After the last level's thumb, its trailing path points are skipped.
							// Later map entries fail the index check, so nothing past total_level
							// is drawn.
							break;//结束,不显示锁住内容
						}
					}
					else
					{
						//point
						SelectPointBase point = (SelectPointBase)Instantiate(selectPoint_link);
						curentpageObject.addChild(point,true);
						
						point.SetFlashPostion(xx,yy);
						// Points between level n and n+1 are initialised with n+1.
						point.init(index+1);
						SelectObj_ary.Add(point);
					}
				}
			}
		}
		
		//flip control
		flipPrev.gameObject.SetActive(prevEnable);
		flipNext.gameObject.SetActive(nextEnable);
		
		// The whole page gets a lock overlay when even its first level is above unlock_level.
		if(start_id > LevelConfig.unlock_level)
		{
			LevelLock level_lock = (LevelLock)Instantiate(PageLock_link);
			curentpageObject.addChildAdapte(level_lock,true);
		}
		
		if(type.Equals("init"))
		{
			ChangePageComplete();
		}
		else if(type.Equals("next"))
		{
			// roadParent moves by -width while the new page sits at +width, so the new page ends
			// at screen position 0; ChangePageComplete then zeroes both without a visible jump.
			uTween.MoveTo(roadParent,uTween.Hash("x",-CoordinateSystem.Flash_Clip_width,
				"time",0.5f,"oncompletetarget",gameObject,"oncomplete","ChangePageComplete"));
		}
		else if(type.Equals("prev"))
		{
			uTween.MoveTo(roadParent,uTween.Hash("x",CoordinateSystem.Flash_Clip_width,
				"time",0.5f,"oncompletetarget",gameObject,"oncomplete","ChangePageComplete"));
		}
	}
	
	public void ChangePageComplete()
	{
		// Old thumbs and points are cast to their own type before Dispose, so LevelSelectThume's
		// own Dispose runs.
		if(BeforeSelectObj_ary != null)
		{
			for(int i = 0; i < BeforeSelectObj_ary.Count; i++)
			{
				SelectPointBase obj = BeforeSelectObj_ary[i] as SelectPointBase;
				if(obj is LevelSelectThume)
				{
					(obj as LevelSelectThume).Dispose();
				}
				else
				{
					obj.Dispose();
				}
			}
		}
		BeforeSelectObj_ary = null;
		if(beforepageObject != null)
		{
			beforepageObject.Dispose();
			beforepageObject = null;
		}
		
		roadParent.x = roadParent.y = 0;
		curentpageObject.y = curentpageObject.x = 0;
		
		YouIconObject.visible = faceShow;

		if(faceShow)
		{
			// Now that roadParent is back at 0, the icon returns to its page-local x.
			YouIconObject.x = YouIconObject.beforeX;
		}
		
		if(before_pos != -1 && current_pos != -1 && faceShow)
		{
			// The path runs from the previous thumb to the current thumb through the points
			// between them. For example, before_pos 4 and current_pos 7 give 4 positions from list
			// indices 3 to 6.
			Vector3[] path = new Vector3[current_pos-before_pos+1];
			int j = 0;
			for(int i = before_pos-1; i < current_pos; i++)
			{
				SelectPointBase curentObject = SelectObj_ary[i] as SelectPointBase;
				path[j] = new Vector3(curentObject.transform.position.x,curentObject.transform.position.y+0.4f,0);
				j++;
			}
			YouIconObject.gameObject.transform.position = new Vector3(path[0].x,path[0].y,path[0].z);
			// The walk starts after a 1 second delay; flipReady stays false until
			// MoveYouIconComplete.
			iTween.MoveTo(YouIconObject.gameObject,iTween.Hash("path",path,"speed",2f,"delay",1f,
				"onstarttarget",gameObject,"onstart","MoveYouIconStart","oncompletetarget",gameObject,"oncomplete","MoveYouIconComplete"));
		}
		else
		{
			// With no walk to play, the page is ready at once and faceShow is cleared for the next
			// flip.
			before_pos = -1;
			current_pos = -1;
			
			flipReady = true;
			faceShow = false;
		}
	}
	
	public void MoveYouIconStart()
	{
		YouIconObject.SetLightGone(true);
	}
	
	public void MoveYouIconComplete()
	{
		before_pos = -1;
		current_pos = -1;
		
		faceShow = false;
		flipReady = true;
		
		YouIconObject.SetLightGone(false);
		
		// Recording the current level as the previous one keeps the walk from replaying on later
		// pages or shows.
		LevelConfig.before_level = LevelConfig.current_level;
	}
	
	public void NextPage()
	{
		if(flipReady && nextEnable)
		{
			flipPage("next");
		}
	}
	
	public void PrevPage()
	{
		if(flipReady && prevEnable)
		{
			flipPage("prev");
		}
	}
	
	//helpers
	private string getMapInfo(int level)
	{
		// The maps are counted in order, e.g. map sizes 10 and 12 give levels 1 to 10 and 11 to
		// 22. A level outside every map keeps map 0 but returns the last map's start and end.
		int map_i = 0;
		int start_i = 0;
		int end_i = 0;
		
		int total_len = LevelConfig.map.Count;
		for(int i = 0; i < total_len; i++)
		{
			ArrayList tmp_Ary = LevelConfig.map[i] as ArrayList;
			
			start_i = end_i + 1;
			end_i = start_i+tmp_Ary.Count-1;

			if(level >= start_i && level <= end_i)
			{
				map_i = i;
				break;
			}
		}
		
		return map_i+"|"+start_i+"|"+end_i;
	}
	
	public string Get2AryObj(ArrayList tmpAry,int rowIndex,int colIndex)
	{
		// tmpAry must hold ArrayList rows; the cell is turned into a string by concatenation.
		ArrayList tmp_array = tmpAry[rowIndex] as ArrayList;
		return tmp_array[colIndex]+string.Empty;
	}
	
	//desotry object
	public new void Dispose()
	{
		// Both the outgoing and current page items are disposed, since a flip may still be in
		// progress.
		if(BeforeSelectObj_ary != null)
		{
			for(int i = 0; i < BeforeSelectObj_ary.Count; i++)
			{
				SelectPointBase obj = BeforeSelectObj_ary[i] as SelectPointBase;
				if(obj is LevelSelectThume)
				{
					(obj as LevelSelectThume).Dispose();
				}
				else
				{
					obj.Dispose();
				}
			}
		}
		BeforeSelectObj_ary = null;
		
		if(SelectObj_ary != null)
		{
			for(int i = 0; i < SelectObj_ary.Count; i++)
			{
				SelectPointBase obj = SelectObj_ary[i] as SelectPointBase;
				if(obj is LevelSelectThume)
				{
					(obj as LevelSelectThume).Dispose();
				}
				else
				{
					obj.Dispose();
				}
			}
		}
		SelectObj_ary = null;
		
		if(YouIconObject != null)
		{
			YouIconObject.Dispose();
			YouIconObject = null;
		}
		
		// Only the flip listeners are removed here; the back and more listeners are left as they
		// are.
		flipPrev.removeEventListener(MouseEvent.MOUSE_UP,PrevPageHandle);
		flipNext.removeEventListener(MouseEvent.MOUSE_UP,NextPageHandle);
		
		base.Dispose();
		
		Destroy(gameObject);
	}
	
	private void OnDestroy()
	{
		// Dispose runs from OnDestroy only when the page has not already been deleted, so it does
		// not run twice.
		if(!deleted)
		{
			Dispose();
		}
	}
}
