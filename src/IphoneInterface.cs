/*
 * Carries out the iPhone side of the platform interface by calling native iOS functions linked
 * into the app. Nearly every store, dialog, feedback or social call is skipped while
 * GameData.IsDebug is set, and some of them print a trace instead. Leaderboard access goes through
 * a GameCenter component that init creates only when leaderboards are enabled. Methods that use it
 * stay inert while that component is null. Ad calls are handed on to the stage.
 */
using UnityEngine;
using Welrotec.Core.Window;
using Welrotec.Core.Display;
using System;

public class IphoneInterface : PhoneInterface
{
	private GameCenter GameCenterObj;
	#region Interface

	/// <summary>
	/// "__Internal" resolves these functions from the iOS app binary itself, so they exist only in
	/// device builds.
	/// </summary>
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _startup ();
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _ShowWainingBox (string strTitle, string strText);
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _openAppaleShop (string appid);
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _showAllAppaleShop (string developName);
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _goToAppStoreRate (string appId);
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _openWebUrl (string Url);
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _openFeedBack ();
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	extern static private void _openFaceBook ();
	
	#endregion
	/// <summary>
	/// Must run before any leaderboard call. The GameCenter component is attached to the stage
	/// object and then parented under this object's transform.
	/// </summary>
	public void init ()
	{
		if (!GameData.IsDebug) {
			_startup ();
		}
		if (GameData.getInstance ().enableLeaderBoard ()) {
			GameCenterObj = stage.GetObject ().gameObject.AddComponent<GameCenter> ();
			GameCenterObj.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Submits only a nonzero score that is strictly higher than the last submitted one. For
	/// example, a high score of 120 against a recorded 100 sets the record to 120 and flags the
	/// index for server upload. That record and flag are updated even in debug mode, where the
	/// native submission is skipped.
	/// </summary>
	public void SubmitScoreAuto (int index)
	{
		int score = GameData.getInstance ().getHighScore (index);
		if (GameCenterObj != null && score != 0 && score > (int)GameData.getInstance ().SubmitHighScore [index]) {			
			GameData.getInstance ().SubmitHighScore [index] = score;
			GameData.getInstance ().CanSubmitToServer [index] = true;
			if (!GameData.IsDebug) {
				GameCenterObj.SubmitScore (score, index);
			}
		}
	}

	public void OpenRatePage ()
	{
		// The app id must be longer than five characters before the native rating page is opened.
		if (!GameData.getInstance ().RateAppId.Equals (string.Empty) && GameData.getInstance ().RateAppId.Length > 5 && !GameData.IsDebug) {
			_goToAppStoreRate (GameData.getInstance ().RateAppId);
		}
	}

	public void OpenStoreApp (string appleId)
	{
		if (GameData.IsDebug) {
			// The debug trace prints even for an id that would be rejected below.
			print ("OpenStoreApp===" + appleId);
		}
		if (!appleId.Equals (string.Empty) && appleId.Length > 5 && !GameData.IsDebug) {
			_openAppaleShop (appleId);
		}
	}

	public void ShowLeaderBoard ()
	{
		if (GameCenterObj != null) {
			GameCenterObj.ShowLeaderboard ();
		}
	}

	public void ShowInterstitial ()
	{
		stage.ShowInterstitial ();
	}

	public void ShowMoreGame ()
	{
		if (GameData.IsDebug) {
			print ("ShowMoreGame");
		}
		if (!GameData.IsDebug) {
			// The developer name passed to the native store listing is a fixed literal.
			_showAllAppaleShop ("test");
		}
	}
	
	/// <summary>
	/// Only prints the data; nothing is persisted here.
	/// </summary>
	public void SaveScoreData (string data)
	{
		print (data);
	}
	
	public void SaveStarData (string data)
	{
		print (data);
	}

	public void ShowWindows (string title, string content)
	{
		if (!GameData.IsDebug) {
			_ShowWainingBox (title, content);
		}
	}

	public void ShowFeedBack ()
	{
		if (GameData.IsDebug) {
			print ("openWebUrl==FeedBackUrl");
		} else {
			_openFeedBack ();
		}
	}

	public void ShowFaceBook ()
	{
		if (GameData.IsDebug) {
			print ("openWebUrl==FaceBookUrl");
		} else {
			_openFaceBook ();
		}
	}

	/// <summary>
	/// Ad visibility is handled entirely by the stage, not by native code.
	/// </summary>
	public void HideAd ()
	{
		stage.HideAd ();
	}

	public void ShowAd ()
	{
		stage.ShowAd ();
	}
}
