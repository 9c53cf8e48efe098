/*
 * Runs page transitions by moving the camera rather than the pages. GoToPage and BackToPage park
 * the current page as PreGameView, store the target id in GAME_STATE and call ChangeScene(true,
 * ...). MoveScene then instantiates the page, places it one screen away and tweens the camera
 * toward it, sending ChangeSceneComplete to the stage's GameObject when done. ChangeScene(false,
 * ...) finishes a transition: it disposes the old page, returns page and camera to the origin and
 * calls the page's OnShow.
 */
using System;
using Welrotec.Core.Display;
using System.Collections;
using UnityEngine;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;



public class PageEffectsManager
{
    private Stage stage;

    private PageInterface PreGameView;
    private PageInterface CurGameView;
    private ScreenAdaptation CameraObject;



    private int GAME_BEFORE_STATE;
    private int GAME_STATE;

    public PageEffectsManager(Stage stage)
    {
        this.stage = stage;
		GAME_STATE=GameConfig.MENU_INDEX;
		// FindObjectOfType returns null when the scene has no ScreenAdaptation, so the init call
		// needs one present.
		CameraObject = UnityEngine.Object.FindObjectOfType (typeof(ScreenAdaptation)) as ScreenAdaptation;
		CameraObject.init ();
        // PreGameView is still null here, so MoveScene builds the menu page and finishes at once
        // through ChangeScene(false) without a tween.
        ChangeScene(true,"Come",new Hashtable());

    }
   
	private void ClearBeforeScene ()
	{
		if (PreGameView != null) {
			if (stage.FlowAdsObject != null) {
				stage.FlowAdsObject.HideFlowAds ();
				stage.removeChild (PreGameView, false);
			}
			try {
				// Dispose, OnInit and OnShow are called by name through reflection; any exception
				// is caught and dropped, so a page without the method does not stop the
				// transition.
				ReflectionHolder.doReflection (null, PreGameView, null, "Dispose");
			} catch (Exception err) {

			}

			PreGameView = null;
		}
	}

	private void InitCurentScene (Hashtable Para)
	{
		if (CurGameView != null) {
			try {
				ReflectionHolder.doReflection (null, CurGameView, null, "OnShow", Para);
			} catch (Exception err) {

			}
		}

	}

    private void MoveScene(string direct, Hashtable Para)
    {
		// Page ids start at 1 and prefabs at 0: GAME_STATE 1 loads prefab 0.
		PageInterface prefab = stage.getPagePrefabs (GAME_STATE - 1);
        if (CurGameView == null)
        {

            CurGameView = UnityEngine.Object.Instantiate(prefab) as PageInterface;
			stage.addChild (CurGameView,true);
			try {
				ReflectionHolder.doReflection (null, CurGameView, null, "OnInit", GAME_STATE);
			} catch (Exception err) {

			}
        }
	

        if (direct.Equals("Come"))
        {  
            if (PreGameView == null)
            {
                ChangeScene(false, "Come", Para);

            }
            else
            {
                          
                // Portrait places the new page one clip width away on x and tweens the camera to x
                // = design width in 0.5 s; otherwise the page is offset one clip height on y and
                // the camera tweens to y = -design height in 0.6 s.
                if (GameData.getInstance().ScreenMode == Constant.PORTRAIT)
                {
                    CurGameView.x = CoordinateSystem.Flash_Clip_width;
                    iTween.MoveTo(CameraObject.gameObject, iTween.Hash(
                                       "x", CoordinateSystem.Unity_DesignWidth,
                                       "time", 0.5f,
                                       "oncompletetarget", stage.gameObject,
                                       "oncompleteparams", Para,
                                       "oncomplete", "ChangeSceneComplete"));


                }
                else
                {
                    CurGameView.y = CoordinateSystem.Flash_Clip_height;
                    iTween.MoveTo(CameraObject.gameObject, iTween.Hash(
                        "y", -CoordinateSystem.Unity_DesignHeight,
                        "time", 0.6f,
                        "oncompletetarget", stage.gameObject,
                        "oncompleteparams", Para,

                        "oncomplete", "ChangeSceneComplete"));

                }

                



            }  
        }
        else if (direct.Equals("Back"))
        {
            // Back mirrors Come with each sign flipped, so the new page comes in from the opposite
            // side.
            if (GameData.getInstance().ScreenMode == Constant.PORTRAIT)
            {
                CurGameView.x = -CoordinateSystem.Flash_Clip_width;
                iTween.MoveTo(CameraObject.gameObject, iTween.Hash(
                    "x", -CoordinateSystem.Unity_DesignWidth,
                    "time", 0.5f,
                    "oncompletetarget", stage.gameObject,
					"oncompleteparams", Para,
                    "oncomplete", "ChangeSceneComplete"));
            }
            else
            {
                CurGameView.y = -CoordinateSystem.Flash_Clip_height;
                iTween.MoveTo(CameraObject.gameObject, iTween.Hash(
                    "y", CoordinateSystem.Unity_DesignHeight,
                    "time", 0.6f,
                    "oncompletetarget", stage.gameObject,
					"oncompleteparams", Para,
                    "oncomplete", "ChangeSceneComplete"));

            }
            
        }
     
    }

	private void ChangeSceneComplete(Hashtable Para){
		ChangeScene (false,"Come",Para);
	}

    /// <summary>
    /// move=false needs CurGameView already set, because it is repositioned without a null check.
    /// </summary>
    public void ChangeScene(bool move, string MoveDirect,Hashtable Para)
    { 
        if (move)
        {
            MoveScene(MoveDirect,Para);
        }
        else
        {
			ClearBeforeScene ();
			// The page moves to the origin and the camera's moving axis returns to 0, with z kept
			// at -10, so both offsets are cleared together and the page stays in view.
			CurGameView.SetFlashPostion(0, 0);
			if (GameData.getInstance().ScreenMode == Constant.PORTRAIT) {
				CameraObject.gameObject.transform.position = new Vector3 (0, CameraObject.gameObject.transform.position.y, -10);
			} else {
				CameraObject.gameObject.transform.position = new Vector3 (CameraObject.gameObject.transform.position.x,0, -10);
			}
			InitCurentScene (Para);
        }
    }

	/// <summary>
	/// A null Para becomes an empty Hashtable, so the tween callback and OnShow always get a table.
	/// </summary>
	public void GoToPage(int Page_id,Hashtable Para){
		PreGameView = CurGameView;
		CurGameView = null;
		GAME_BEFORE_STATE = GAME_STATE;
		GAME_STATE = Page_id;
		ChangeScene (true, "Come", (Para == null)?new Hashtable():Para);
	}

	public void BackToPage(int Page_id,Hashtable Para){
		PreGameView = CurGameView;
		CurGameView = null;
		GAME_BEFORE_STATE =GAME_STATE;
		GAME_STATE = Page_id;
		ChangeScene (true, "Back", (Para == null)?new Hashtable():Para);
	}

	
		
}
