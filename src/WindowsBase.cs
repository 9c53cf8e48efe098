/*
 * Shared lifecycle for animated windows: Init assigns an id, shifts the window in portrait mode
 * and optionally plays the in-tween; HideWindow plays the out-tween; Dispose returns the id. Ids
 * below 20 come at random from the static _win_ids list and go back on Dispose, while larger ids
 * are fixed and tracked in the static _winpool. Each tween names WindowsIn or WindowsOut as its
 * completion callback on this GameObject and passes along the caller's string, and subclasses
 * supply those methods to react.
 */
using System;
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

/// <summary>
/// Base for windows that animate in and out and keep track of their window ids.
/// </summary>
public class WindowsBase : AdapteInterface {

  #region WindowsBase private parameters
  private int _win_id;
  private AnimType _win_inanimtype;
  private float _win_indelays;
  private AnimType _win_outanimtype = AnimType.ScaleFrom_BigToSmall;
  private float _win_intimes = 0.4f;
  private float _win_outtimes = 0.4f;
  private float _win_outdelays = 0.1f;
  private Welrotec.Core.Display.Sprite.EaseType _easeintype = Welrotec.Core.Display.Sprite.EaseType.easeOutBack;
  private Welrotec.Core.Display.Sprite.EaseType _easeouttype = Welrotec.Core.Display.Sprite.EaseType.easeInBack;
  private RegistrationPoint _registrationpoint = RegistrationPoint.center;
  #endregion

  #region WindowsBase public parameters
  /// <summary>
  /// Shared by every window; an id taken by Init stays out of this list until its window is
  /// disposed, so at most twenty pooled ids can be in use at once.
  /// </summary>
  public static ArrayList _win_ids = new ArrayList() {0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
  /// <summary>
  /// Holds only fixed ids (20 and up), so windows with pooled ids are not counted by GetWinNum or
  /// ContainWindow.
  /// </summary>
  public static ArrayList _winpool = new ArrayList();
  public RegistrationPoint registrationpoint{
	set{_registrationpoint = value;}
  }
  public Welrotec.Core.Display.Sprite.EaseType easeintype{
	get{return _easeintype;}
	set{
	  _easeintype = value;
	  GetEasingFunction();
	}
  }
  public Welrotec.Core.Display.Sprite.EaseType easeouttype{
	get{return _easeouttype;}
	set{
	  _easeouttype = value;
	  GetEasingFunction();
	}
  }
  #endregion

  #region WindowsBase Static function
  public static int GetWinNum()
  {
	return _winpool.Count;
  }

  public static bool ContainWindow(int wid)
  {
	if(_winpool.Contains(wid))
	{
	  return true;
	}
	return false;
  }
  #endregion

  #region WindowsBase public variables and functions
  #region WindowsBase Geter
  public int WinId
  {
	get{return _win_id;}
  }
  #endregion
  #region WindowsBase Seter
  public AnimType WinInAnimType
  {
   	set
	{
	  _win_inanimtype = value;
	}
  }
  public AnimType WinOutAnimType
  {
   	set
	{
	  _win_outanimtype = value;
	}
  }
  public float WinInTimes
  {
   	set
	{
	  _win_intimes = value;
	}
  }
  public float WinInDelays
  {
   	set
	{
	  _win_indelays = value;
	}
  }
  public float WinOutTimes
  {
   	set
	{
	  _win_outtimes = value;
	}
  }
  public float WinOutDelays
  {
   	set
	{
	  _win_outdelays = value;
	}
  }
  #endregion
  #region Normal functions
  /// <summary>
  /// Init the specified Id and HasPara.
  /// </summary>
  /// <param name='Id'>
  /// 1 An Id below 20 takes a free window id from the pool.
  /// 2 Any other Id is used as given and added to the window pool.
  /// </param>
  /// <param name='HasPara'>
  /// Optional keys: "Show" (bool, default true) and "ShowPara" (string passed on to ShowWindow).
  /// </param>
  public void Init(int Id=0, Hashtable HasPara = null)
  {
	// Any Id below 20, even a specific one like 5, is replaced by a random free id. Random.Range
	// excludes its upper bound, so every remaining index can be drawn. _win_ids must not be empty
	// here.
	if(Id < 20)
	{
	  int i = UnityEngine.Random.Range(0, _win_ids.Count);
	  _win_id = (int)_win_ids[i];
	  _win_ids.RemoveAt(i);
	}
	else
	{
	  _winpool.Add(_win_id = Id);
	}


	// In portrait mode y drops by clip_flash_height before any tween starts.
	if(GameData.getInstance().ScreenMode == Constant.PORTRAIT){
		y -= ScreenAdaptation.clip_flash_height;
	}

	bool ShowBool = true;
	string ShowPara = string.Empty;
	if(HasPara != null)
	{
	  if(HasPara.ContainsKey("Show")) ShowBool = (bool)HasPara["Show"];
	  if(HasPara.ContainsKey("ShowPara")) ShowPara = (string)HasPara["ShowPara"];
	}
	// With "Show" set to false the window is set up but stays put until ShowWindow is called.
	if(ShowBool)
	{
	  ShowWindow(ShowPara);
	}
  }
  public void ShowWindow(string Para)
  {
	// _win_inanimtype changes only through WinInAnimType; its default is the first enum member,
	// ScaleFrom_SmallToBig.
	if(_win_inanimtype == AnimType.ScaleFrom_SmallToBig)
	{
	  iTween.ScaleFrom(gameObject,
			iTween.Hash("scale",new Vector3(0.0f,0.0f,0.0f),
						"easeType",easeintype.ToString(),
						"time",_win_intimes,
						"delay",_win_indelays,
						"oncompleteparams",Para,
						"oncompletetarget",gameObject,
						"oncomplete","WindowsIn"));
	}
	else if(_win_inanimtype == AnimType.MoveFrom_RightToLeft)
	{
	  // With a centered registration point the window starts at 1.5 clip widths (960 for a width
	  // of 640), otherwise at one clip width.
	  uTween.MoveFrom(this,
			    iTween.Hash("x",_registrationpoint == RegistrationPoint.center?CoordinateSystem.Flash_Clip_width*3/2:CoordinateSystem.Flash_Clip_width,
						"easeType",easeintype.ToString(),
						"time",_win_intimes,
						"delay",_win_indelays,
						"oncompleteparams",Para,
						"oncomplete","WindowsIn",
						"oncompletetarget",gameObject));
	}
	else if(_win_inanimtype == AnimType.MoveFrom_TopToButtom)
	{
		  uTween.MoveFrom(this,
			    iTween.Hash("y",-CoordinateSystem.Flash_Clip_height,
						"easeType",easeintype.ToString(),
						"time",_win_intimes,
						"delay",_win_indelays,
						"oncompleteparams",Para,
						"oncomplete","WindowsIn",
						"oncompletetarget",gameObject));
	}else
	{
	   // Unknown in-types skip the tween and call WindowsIn(Para) at once.
	   Debug.Log("animation in type not defined");
	   WindowsIn(Para);
	}
  }
  protected void WindowsIn(string para)
  {
	/*
	 * Windows open finished
	 * can override it in subclass
	 */
  }
  protected virtual void WindowsIn()
  {
  }
  public void HideWindow(string Type)
  {
	// Replacing null means WindowsOut never receives a null Type.
	if(Type == null) Type = string.Empty;
	if(_win_outanimtype == AnimType.ScaleFrom_BigToSmall)
	{
	  iTween.ScaleTo(gameObject,
			    iTween.Hash("scale",new Vector3(0.0f,0.0f,0.0f),
						"easeType",easeouttype.ToString(),
						"time",_win_outtimes,
						"delay",_win_outdelays,
						"oncompleteparams",Type,
						"oncompletetarget",gameObject,
						"oncomplete","WindowsOut"));
    }
	else if(_win_outanimtype == AnimType.MoveTo_LeftToRight)
	{
	  uTween.MoveTo(this,
			    uTween.Hash("x",_registrationpoint == RegistrationPoint.center?CoordinateSystem.Flash_Clip_width*3/2:CoordinateSystem.Flash_Clip_width,
							"easeType",easeouttype.ToString(),
							"time",_win_outtimes,
							"delay",_win_outdelays,
							"oncomplete","WindowsOut",
							"oncompletetarget",gameObject,
							"oncompleteparams",Type));
	}
	else if(_win_outanimtype == AnimType.MoveTo_RightToLeft)
	{
	  uTween.MoveTo(this,
			    uTween.Hash("x",_registrationpoint == RegistrationPoint.center? -CoordinateSystem.Flash_Clip_width*3/2:-CoordinateSystem.Flash_Clip_width,
							"easeType",easeouttype.ToString(),
							"time",_win_outtimes,
							"delay",_win_outdelays,
							"oncomplete","WindowsOut",
							"oncompletetarget",gameObject,
							"oncompleteparams",Type));
	}
	else if(_win_outanimtype == AnimType.FadeToZeroAndScaleToBiger)
	{
	  // The fade runs 0.05 seconds shorter than the scale-up to 2x, so the window is transparent
	  // before the scaling ends. Only the scale tween carries the WindowsOut callback, so that
	  // callback fires once.
	  iTween.FadeTo(gameObject,
			    iTween.Hash("alpha",0,
						"easeType",easeouttype.ToString(),
						"time",_win_outtimes-0.05f,
						"delay",_win_outdelays));
	  iTween.ScaleTo(gameObject,
			    iTween.Hash("scale",new Vector3(2.0f,2.0f,2.0f),
						"easeType",easeouttype.ToString(),
						"time",_win_outtimes,
						"delay",_win_outdelays,
						"oncompleteparams",Type,
						"oncompletetarget",gameObject,
						"oncomplete","WindowsOut"));
	}
	else if(_win_outanimtype == AnimType.MoveTo_ButtomToTop)
	{
	  uTween.MoveTo(this,
			    	uTween.Hash("y",-CoordinateSystem.Flash_Clip_height,
							"easeType",easeouttype.ToString(),
							"time",_win_outtimes,
							"delay",_win_outdelays,
							"oncomplete","WindowsOut",
							"oncompletetarget",gameObject,
							"oncompleteparams",Type));
	}
	else
	{
	   // Unknown out-types call WindowsOut straight away without animation.
	   Debug.Log("animation in type not defined");
	   WindowsOut(Type);
	}
  }
  protected virtual void WindowsOut(string Type)
  {
  }

  /// <summary>
  /// Dispose this instance.
  /// </summary>
  public virtual void Dispose()
  {
	// The Contains check keeps a pooled id from being listed twice if Dispose runs again; Remove
	// does nothing for ids that are not in _winpool.
	if(_win_id < 20 && !_win_ids.Contains(_win_id))
	{
	  _win_ids.Add(_win_id);
	}
	_winpool.Remove(_win_id);
	base.Dispose();
	GameObject.Destroy(gameObject);
  }
  
  /// <summary>
  /// Runs Dispose only when the object is not yet marked deleted, so destroying the GameObject
  /// directly still returns its id.
  /// </summary>
  private void OnDestroy(){
	  if(!deleted){
		  Dispose();
	  }
  }
  #endregion
  #endregion
  
  #region WindowsBase Enumerator
  /// <summary>
  /// ShowWindow handles ScaleFrom_SmallToBig, MoveFrom_RightToLeft and MoveFrom_TopToButtom;
  /// HideWindow handles the other five.
  /// </summary>
  public enum AnimType
  {
	ScaleFrom_SmallToBig,//from small to big
	ScaleFrom_BigToSmall,//from big to small
	MoveFrom_RightToLeft,//from right to left
	MoveTo_LeftToRight,
	MoveTo_RightToLeft,
	MoveFrom_TopToButtom,
	MoveTo_ButtomToTop,
	FadeToZeroAndScaleToBiger//fades out while scaling up
  }
  public enum RegistrationPoint
  {
	left,
	center
  }
  #endregion
}
