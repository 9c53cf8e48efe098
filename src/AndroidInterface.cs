/*
 * Sends game requests to the Android activity and takes its string replies. Each request method
 * builds a two-element string array of an event name and a payload, fetches the current activity
 * first if it is still null, and passes the array to its onEvent method. While GameData.IsDebug is
 * true no Java call is made; some methods print a trace instead. Leaderboard requests also need
 * enableLeaderBoard to be true. The reply methods take a single string, update GameData fields and
 * persist some of them through publicMethods preference helpers.
 */
using UnityEngine;

public class AndroidInterface : PhoneInterface {
	
	private AndroidJavaObject activity;
	// Use this for initialization
	void Start () {
		// The GameObject is given the fixed name AndroidManager before any native setup.
		name = "AndroidManager";
		if(!GameData.IsDebug){
			init();
		}
	}
	
	/// <summary>
	/// Fetches the activity only once, while it is null; in debug mode it stays null, which is
	/// harmless because every caller skips the Java call in that mode.
	/// </summary>
	public void init(){
		if(activity==null){
			name = "AndroidManager";
			if(!GameData.IsDebug){
				AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}
	
	public void ShowMoreGame()
	{
		// Every request uses this layout: slot 0 holds the event name the native side acts on and
		// slot 1 holds the payload, or an empty string when there is none.
		string[] args = new string[2];
		args[0] = "MoreGame";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("ShowMoreGame");
		}
	}
	
	public void VerifyPackageId()
	{
		string[] args = new string[2];
		args[0] = "VerifyPackageId";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("VerifyPackageId");
		}
	}
	
	public void OpenStoreApp(string url)
	{
		string[] args = new string[2];
		args[0] = "OpenGooglePlay";
		args[1] = url;
		
		if (activity == null)
		{
			init();
		}
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("OpenStoreApp==="+url);
		}
	}
	
	public void TostMessage(string msg)
	{
		string[] args = new string[2];
		args[0] = "TostMessage";
		args[1] = msg;
		
		if (activity == null)
		{
			init();
		}
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}
	}
	
	public void ShowFeedBack(){
		string[] args = new string[2];
		args[0] = "FeedBack";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("ShowFeedBack");
		}
	}
	
	public void ShowFaceBook(){
		string[] args = new string[2];
		args[0] = "FaceBook";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}
	}
	
	public void ShowTwitter(){
		string[] args = new string[2];
		args[0] = "Twitter";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}
	}
	
	public void ShowShare()
	{
		string[] args = new string[2];
		args[0] = "Share";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}
	}
	
	public void ShowWindows(string title,string content){
		string[] args = new string[2];
		args[0] = "ShowWindows";
		// Title and content travel in one payload joined by a pipe, so ("Hi","Bye") is sent as
		// "Hi|Bye".
		args[1] = title+"|"+content;
		
		if (activity == null)
		{
			init();
		}
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("ShowWindows=="+title+"=="+content);
		}
	}
	
	public void GetNetWorkState(){
		string[] args = new string[2];
		args[0] = "GetNetWork";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}
	}
	
	public void SubPhoneUUID(string uuid){
		string[] args = new string[2];
		args[0] = "SubPhoneUUID";
		args[1] = uuid;
		
		if (activity == null)
		{
			init();
		}
		
		// When the leaderboard is disabled this prints even outside debug mode, because the else
		// branch covers both conditions.
		if(!GameData.IsDebug && GameData.getInstance().enableLeaderBoard()){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("SubPhoneUUID");
		}
	}
	
	public void ShowLeaderBoard(){
		string[] args = new string[2];
		args[0] = "ShowLeaderBoard";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug && GameData.getInstance().enableLeaderBoard()){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("ShowLeaderBoard");
		}
	}

	public void SubmitScoreAuto(int index){
		int highScore = GameData.getInstance().getHighScore(index);
		// Submits only a non-zero high score above the last submitted one: with a high score of
		// 120 and 100 recorded, 120 is stored, marked submittable and sent; a second call with 120
		// does nothing. The record is updated even when the Java call is skipped.
		if(highScore!=0 && highScore > (int)GameData.getInstance().SubmitHighScore[index]){
			GameData.getInstance().SubmitHighScore[index] = highScore;
			GameData.getInstance().CanSubmitToServer[index] = true;
			string[] args = new string[2];
			args[0] = "SubmitScoreAuto\0";
			args[1] = highScore.ToString();
			
			if (activity == null)
			{
				init();
			}
			
			if(!GameData.IsDebug && GameData.getInstance().enableLeaderBoard()){
				activity.Call("onEvent",args);
			}
		}
	}
	
	public void SaveStarData(string data){
		string[] args = new string[2];
		args[0] = "SaveStarString";
		args[1] = data;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug && GameData.getInstance().enableLeaderBoard()){
			activity.Call("onEvent",args);
		}
	}
	
	public void SaveScoreData(string data){
		string[] args = new string[2];
		args[0] = "SaveScoreString";
		args[1] = data;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}
	}
	
	public void ReadLocalData(){
		string[] args = new string[2];
		args[0] = "RequestGameData";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("ReadLocalData");
		}
	}
	
	
	
	public void ShowInterstitial(){
		string[] args = new string[2];
		args[0] = "Interstitial";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("ShowInterstitial");
		}
	}
	
	public void HideAd(){
		string[] args = new string[2];
		args[0] = "HideAds";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("HideAd");
		}
	}
	
	public void ShowAd(){
		string[] args = new string[2];
		args[0] = "ShowAds";
		args[1] = string.Empty;
		
		if (activity == null)
		{
			init();
		}
		
		if(!GameData.IsDebug){
			activity.Call("onEvent",args);
		}else{
			MonoBehaviour.print("ShowAd");
		}
	}
	
	public void LeaderBoardScoreCallback(string score){
		int Index = 0;
		int ScoreInt = 0;
		// Only slot 0 is updated; non-numeric text or a value of 0 or below is ignored. With a
		// local best of 50 and a reply of "80", both records become 80 and GEMCHANGE is set. The
		// save runs for any positive score, raised or not.
		if(int.TryParse(score,out ScoreInt) && ScoreInt>0){
			if(ScoreInt > (int)GameData.getInstance().SubmitHighScore[Index]){
				GameData.getInstance().SubmitHighScore[Index] = ScoreInt;
			}
			if(ScoreInt > (int)GameData.getInstance().HIGHSCORE[Index]){
				GameConfig.GEMCHANGE = true;
				GameData.getInstance().HIGHSCORE[Index] = ScoreInt;
			}
			GameData.getInstance().saveHighScore(Index,false);
		}
	}
	
	public void LoadStarDataCallBack(string StarStr){
		
	}
	
	public void LoadScoreDataCallBack(string ScoreStr){
		// Loads the received score data only when the level it unlocks is higher than the one
		// already unlocked, so older data never overwrites newer progress.
		if(publicMethods.GetUnlockLevel(ScoreStr) > LevelConfig.unlock_level){
			GameData.getInstance().LoadGameData(GameData.getInstance().levelMode_Index,"score",ScoreStr);
		}
	}
	
	public void LoadVerifyInfo(string packinfo){
		GameData.getInstance().CheckPackageInfo(packinfo);	
	}
	
	public void CallBackNetState(string State){
		// Only the exact string "0" marks the network as unavailable; any other value, including
		// an empty string, sets it to available.
		if(State.Equals("0")){
			GameData.getInstance().NetAvailable = 0;
		}else{
			GameData.getInstance().NetAvailable = 1;
		}
	}
	
	public void BackUmengData(string Value){
		if(Value.Equals("1")){
			GameData.getInstance().earn_gem = 1;
			publicMethods.SaveIntPrefs("earn_gem",GameData.getInstance().earn_gem);
		}else if(Value.IndexOf("http://")>=0 && !Value.Equals(GameData.getInstance().ServerHost)){
			GameData.getInstance().ServerHost = Value;
			publicMethods.SaveStringPrefs("ServerHost",Value);
		}
	}
	
	public void BackUserNameData(string Value){
		// Null or empty names are ignored, so an existing stored UserEmails value is kept.
		if(Value!=null && Value!=string.Empty){
			GameData.getInstance().UserEmails = Value;
			publicMethods.SaveStringPrefs("UserEmails",Value);
		}
	}
}
