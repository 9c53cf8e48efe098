/*
 * Keeps game settings in sync with a remote server over HTTP form posts, and applies the server's
 * JSON replies to the shared GameData singleton and to saved preferences. The three public request
 * methods UpdateOnlineConfig, RequestGameData and SaveLevelStarAndScore each start a coroutine
 * only if enableConnectService allows it. They share one time stamp, so a call to any of them
 * blocks all three for the spacing interval. Each coroutine builds its host with adaptationHost,
 * posts a WWWForm, waits for the reply, parses it with LitJson and passes single keys to
 * SaveKeyValue, which for most keys writes only a changed or larger value. Only the config request
 * raises Event_UpdateComplete through dispatch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using UnityEngine;
public class PhoneInterface : DisplayObject
{
	private static Dictionary<string,int> ar;

	/// <summary>
	/// -1 means no request has been allowed yet; otherwise it holds the rounded-up Time.time, in
	/// seconds, of the last allowed request.
	/// </summary>
	private int lastConnectTime = -1;

	public PhoneInterface ()
	{
	}

    public void init()
    {
    }

	public void ShowMoreGame(){
	}
		
	public void ShowLeaderBoard()
	{
	}

    public void SubmitScoreAuto()
    {
    }

	public void SubmitScoreAuto(int leaderId)
	{
	}

    public void SubmitInfiniteScoreAuto()
    {
    }

    public void SubmitHighScore()
    {
    }

    public void TostMessage(string msg)
    {
    }
	
    public void ShowFeedBack()
    {
    }
	
    public void ShowFaceBook()
    {
    }
	
    public void ShowTwitter()
    {
    }

    public void ShowShare()
    {
    }

    public void ShowInterstitial()
    {
    }
	
    public void HideAd()
    {
    }

    public void ShowAd()
    {
    }

    public void SaveScoreData( string data)
    {
    }

    public void SaveStarData( string data)
    {
    }

    public void LeaderBoardScoreCallback(string score)
    {
    }

    public void VerifyPackageId()
    {
    }
	
    public void ShowWindows( string title , string content )
    {
    }
	
    public void GetNetWorkState()
    {
    }

	public void OpenRatePage(){
	}

	public void OpenStoreApp(string appId){
	}
	
    #region Server Code
	/// <summary>
	/// Applies one named key from a parsed reply. key picks the case, but it is not always the JSON
	/// field that gets read: updateVersion, IAdShow and IAdUnit read updateVer, IAd_Show and
	/// IAd_Unit instead. Callers pass the raw reply text only for cases that test it with Contains;
	/// the other cases receive null and never touch it. Each change to GameData is mirrored into
	/// preferences through publicMethods so it survives a restart.
	/// </summary>
	public void SaveKeyValue( string key , string JsonStr ,JsonData data)
	{
		switch ( key )
		{
			case "iosid" :
                // The raw-text check comes before the indexer, so a reply that lacks this field
                // skips the case instead of reading it.
                if ( JsonStr.Contains("iosid"))
                {	
					string appId = (string)data[key];
					if ( GameData.getInstance().RateAppId != appId)
					{
						GameData.getInstance().RateAppId = appId;
						publicMethods.SaveStringPrefs("RateAppId" , GameData.getInstance().RateAppId);
					}
                }
			break ;
			case "CongfigVersion" :
                if ( JsonStr.Contains("CongfigVersion"))
                {	
					int configVer = (int)data[key];
					// Zero or negative versions are ignored and the stored version only moves up.
					// With 5 saved, a reply of 4 or 5 changes nothing and a reply of 6 is stored.
					if ( configVer > 0 )
					{
						if ( configVer > GameData.getInstance().web_config_version )
						{
							GameData.getInstance().web_config_version = configVer;
							publicMethods.SaveIntPrefs("web_config_version" , GameData.getInstance().web_config_version );
						}
					}
				}
			break ;
			case "score" :
				string val = (string)data[key];
				int high = 0;
				// On a parse failure TryParse leaves high at 0, so the block below is skipped and
				// nothing is saved.
				if ( int.TryParse (val, out high) == false )
                {
					
				}
				// The submitted best and the local best for the current mode only ever rise. With
				// 120 stored, a reply of 150 replaces both and a reply of 90 replaces neither.
				// saveHighScore still runs for any positive value.
				if (high > 0)
				{	
	                if ( high > (int)GameData.getInstance().SubmitHighScore[GameData.getInstance().levelMode_Index])
	                {
	                    GameData.getInstance().SubmitHighScore [GameData.getInstance().levelMode_Index] = high;
	                }
	
	                if (high > GameData.getInstance().getHighScore(GameData.getInstance().levelMode_Index))
	                {
						GameData.getInstance().HIGHSCORE[GameData.getInstance().levelMode_Index] = high;
	                }
	
	                GameData.getInstance().saveHighScore(GameData.getInstance().levelMode_Index , false);
				}
			break ;
			
			case "LevelScoreString" :
			
				bool isOk = false;

				// isOk becomes true when the current mode index appears anywhere in HighscoreType;
				// the loop does not stop at the first match.
				for (int k = 0 ; k < GameData.getInstance().HighscoreType.Count; k ++)
				{
					if ( (int)GameData.getInstance().HighscoreType[k] == GameData.getInstance().levelMode_Index)
					{
						isOk = true;
					}
				}

				// Loads the server's level string only for a listed mode, and only when
				// GetUnlockLevel of that string reaches LevelConfig.unlock_level.
				if (isOk && publicMethods.GetUnlockLevel((string)data[key]) >= LevelConfig.unlock_level)
					GameData.getInstance().LoadGameData(GameData.getInstance().levelMode_Index ,"score" , (string)data[key]);
			break ;
			case "LevelStarString" :

				bool IsOk = false;
                
	            for (int k = 0 ; k < GameData.getInstance().HighscoreType.Count; k ++)
	            {
	                // Unlike the score case, this tests for mode 0 in HighscoreType rather than
	                // for the current mode index, though the load below still uses the current
	                // index.
	                if ( (int)GameData.getInstance().HighscoreType[k] == 0)
	                {
	                    IsOk = true;
	                }
	            }

				if (IsOk && publicMethods.GetUnlockLevel((string)data[key]) >= LevelConfig.unlock_level)
					GameData.getInstance().LoadGameData(GameData.getInstance().levelMode_Index , "star" , (string)data[key]);
			break ;
			case "activate" :
                // Gems are granted only while activate_bool is 0 and the reply contains Gems. The
                // flag is then set to 1 and saved whatever the outcome, so a later reply never
                // adds gems again.
                if ( GameData.getInstance().activate_bool == 0 && JsonStr.Contains("Gems"))
                {
	                GameConfig.GEMNUM += (int)data["Gems"];
					GameData.getInstance().SaveGemNum(false);
				}
                GameData.getInstance().activate_bool = 1;
                publicMethods.SaveIntPrefs("activate" , 1);
			break ;
				           
                                           
            case "updateVersion":
				GameData.getInstance().updateVersion = (int)data["updateVer"];
				publicMethods.SaveIntPrefs("updateVersion" , GameData.getInstance().updateVersion);
			break;
				
            case "Submit_Cha":
				{
					int cha = (int)data[key];
					// Only a positive value replaces update_time_cha; zero or negative leaves it
					// as it is.
					if ( cha > 0 )
					{
						GameData.getInstance().update_time_cha = cha;
						publicMethods.SaveIntPrefs("updateTimeCha" ,GameData.getInstance().update_time_cha); 
					}
				}
			break ;
				
            case "InAdShow":
				{
					int inAdShow = (int)data[key];
					// This case and the Tui and Flow cases that follow save only when the value
					// differs from the one held, so an unchanged reply rewrites no preference.
					if ( inAdShow != GameData.getInstance().InAdShow)
					{
						GameData.getInstance().InAdShow = inAdShow;
						publicMethods.SaveIntPrefs("InAdShow" , GameData.getInstance().InAdShow);
					}
				}
			break ;	
				
			case "TuiRate":
				{
					int rate = (int)data[key];
					if ( GameData.getInstance().tuijian_Rate != rate )
					{
						GameData.getInstance().tuijian_Rate = rate;
						publicMethods.SaveIntPrefs("tuijian_Rate" ,GameData.getInstance().tuijian_Rate);
					}
				}
			break ;
				
			case "TuiIcon":
				{
					string tuiIcon = (string)data[key];
					if ( GameData.getInstance().tujian_icon != tuiIcon)
					{
	                    GameData.getInstance().tujian_icon = tuiIcon;
						publicMethods.SaveStringPrefs("tujian_icon" ,GameData.getInstance().tujian_icon);
					}
				}
			break ;
				
			case "TuiAppId":
				{
					string tuiAppId = (string)data[key];
					if ( GameData.getInstance().tujian_appId != tuiAppId )
					{
						// Before the ids are switched, the counter stored under the old id plus
						// _tui and LastPopTuiTimes are both reset to 0, so the new id starts
						// fresh.
						publicMethods.SaveIntPrefs(GameData.getInstance().tujian_appId+"_tui", 0);
						publicMethods.SaveIntPrefs("LastPopTuiTimes",0);
	                    GameData.getInstance().tujian_appId = tuiAppId;
						publicMethods.SaveStringPrefs("tujian_appId" ,GameData.getInstance().tujian_appId);
					}
				}
			break ;
				
			case "IAdShow":
				{
					int iAdShow = (int)data["IAd_Show"];
					if ( iAdShow != GameData.getInstance().IAd_Show )
					{
						GameData.getInstance().IAd_Show = iAdShow;
						publicMethods.SaveIntPrefs("IAdShow", GameData.getInstance().IAd_Show);
					}
				}
			break ;
				
			case "IAdUnit":
				{
					// A unit replaces the stored one only when the field is present, non-empty and
					// different; an empty string from the server keeps the previous unit.
					if ( data["IAd_Unit"] != null )
					{
						string unit = (string)data["IAd_Unit"];
						if ( unit != null && !unit.Equals(string.Empty) && !unit.Equals(GameData.getInstance().IAd_Unit))
						{
							GameData.getInstance().IAd_Unit = unit;
							publicMethods.SaveStringPrefs("IAdUnit" ,GameData.getInstance().IAd_Unit);
						}
					}
				}
			break ;
			case "FlowTuiIcon":
				{
					string icon = (string)data[key];
					if ( GameData.getInstance().flowtujian_icon != icon)
					{
	                    GameData.getInstance().flowtujian_icon = icon;
						publicMethods.SaveStringPrefs("flowtujian_icon" ,GameData.getInstance().flowtujian_icon);
					}
				}
			break ;
				
			case "FlowTuiAppleId":
				{
					string appId = (string)data[key];
					if ( GameData.getInstance().flowtui_appleId != appId )
					{
						// Resets the counter kept under the old id plus _flowtui before the new id
						// is stored.
						publicMethods.SaveIntPrefs(GameData.getInstance().flowtui_appleId+"_flowtui", 0);
	                    GameData.getInstance().flowtui_appleId = appId;
						publicMethods.SaveStringPrefs("flowtui_appleId" ,GameData.getInstance().flowtui_appleId);
					}
				}
			break ;
			case "FlowAppInfo":
			if ( JsonStr.Contains("FlowAppInfo"))
			{	
					string val1 = (string)data[key];

					if ( GameData.getInstance().flowAppInfo != val1)
					{
						GameData.getInstance().flowAppInfo = val1;
						publicMethods.SaveStringPrefs("flowAppInfo" ,val1);
					}
			}
			break ;
		}
	}
	
    public void UpdateOnlineConfig()
    {
        // When enableConnectService refuses, the request is skipped, not queued; only debug builds
        // log the refusal.
        if (enableConnectService()) StartCoroutine(PostUpdateOnlineConfig());
        else if (GameData.IsDebug) print("UpdateOnlineConfig=Can not connect service");
    }
            
    /// <summary>
    /// Posts the config form and applies the reply. NetAvailable is set to 0 on a transport error
    /// or an empty body, and to 1 once text arrives. On those two failures Event_UpdateComplete
    /// fires only in debug builds, so listeners in release builds get no event.
    /// </summary>
    IEnumerator PostUpdateOnlineConfig()
    {         
        string host = adaptationHost(GameData.getInstance().ServerHost, "7539");
        
        WWWForm form = new WWWForm();
        form.AddField("synctype", "branddata");
        form.AddField("appId", GameData.getInstance().appId);
        if ( GameConfig.Platform == Constant.IPHONE )
            form.AddField("phoneType", "iphone");
        else
            form.AddField("phoneType", "android");

        // Debug builds send version 0 instead of the stored updateVersion.
        if (GameData.IsDebug)
            form.AddField("ver", 0);
        else
			form.AddField("ver", GameData.getInstance().updateVersion);
        
        WWW getData = new WWW(host, form);   
        yield return getData;
        if (getData.error != null)
        {
            if (GameData.IsDebug)
            {
                print("error :" + getData.error);
				
				dispatch ("Event_UpdateComplete" , new EventData( 1 , "error"));
            } 
            GameData.getInstance().NetAvailable = 0;
        }
        else
        {
            if (getData.text == string.Empty)
            {
                if (GameData.IsDebug) 
				{
					dispatch ("Event_UpdateComplete" , new EventData( 1 , "error"));
				}
                GameData.getInstance().NetAvailable = 0;
                yield break;
            }
            if ( GameData.IsDebug)
                print(getData.text );
            
            GameData.getInstance().NetAvailable = 1;

            string JsonStr = getData.text;
            
            JsonData data = JsonMapper.ToObject(JsonStr);
            
            string state = (string)data["state"];
			
			// The config version is saved before the state is checked, so it is applied from error
			// replies too.
			SaveKeyValue("CongfigVersion" , JsonStr , data);
            
			if (state.Equals("success")) {
				int type = (int)data["type"]; 
				// Only type 1 carries the settings below; any success reply still raises a success
				// event.
				if (type == 1) {
					SaveKeyValue("iosid", JsonStr, data);
					SaveKeyValue("updateVersion", null, data);
					SaveKeyValue("Submit_Cha", null, data);
					SaveKeyValue("InAdShow", null, data);
					SaveKeyValue("TuiRate", null, data);
					SaveKeyValue("TuiIcon", null, data);
					SaveKeyValue("TuiAppId", null, data);
					SaveKeyValue("IAdShow", null, data);
					SaveKeyValue("IAdUnit", null, data);
					
					SaveKeyValue("FlowAppInfo", JsonStr, data);
					SaveKeyValue("FlowTuiIcon", null, data);
					SaveKeyValue("FlowTuiAppleId", null, data);
				}

				dispatch ("Event_UpdateComplete" , new EventData( 1 , "success"));

			}else if ( state.Equals("error") )
            {
                // The server's error_type code becomes the event's number, where the other paths
                // send 1.
                dispatch ("Event_UpdateComplete" , new EventData( (int)data["error_type"] , "error"));
            }
        }    
        
    }

    /// <summary>
    /// Strips a single trailing slash and appends the port, so a host h/ with port 7539 gives
    /// h:7539.
    /// </summary>
    string adaptationHost(string hostStr, string port)
    {
        string host = hostStr;
        if (host.EndsWith("/"))
        {
            host = hostStr.Substring(0, hostStr.Length - 1);
        }
        host = host + ":" + port;
        return host;
    }

    public void RequestGameData()
    {
        if ( enableConnectService()) StartCoroutine(PostRequestGameData());
        else if (GameData.IsDebug) print("RequestGameData=Can not connect service");
    }
    
    /// <summary>
    /// Posts device details and applies the reply; unlike the config request it dispatches no
    /// event. iosid and activate are applied before the state is read, so they are taken from any
    /// reply.
    /// </summary>
    IEnumerator PostRequestGameData()
    {        
        string host = adaptationHost(GameData.getInstance().ServerHost, "7538"); 
        WWWForm form = new WWWForm();
        form.AddField("synctype", "updatedata");
        form.AddField("appId", GameData.getInstance().appId);
		if ( GameConfig.Platform == Constant.IPHONE )
			form.AddField("phoneType", "iphone");
		else
        	form.AddField("phoneType", "android");
        form.AddField("phoneId", GameData.getInstance().Phone_UUID);
        form.AddField("Ratio" , GameData.getInstance().PhoneRatio);
        form.AddField("PName" , GameData.getInstance().Phone_Name);
		form.AddField("Emails" , GameData.getInstance().UserEmails);
                
        WWW getData = new WWW(host,form);                

        yield return getData;
        
        if (getData.error != null)
        {
            if (GameData.IsDebug)
            {
                print("error :" + getData.error);
            }
                
            GameData.getInstance().NetAvailable = 0;
        }
        else
        {
            if (getData.text == string.Empty)
            {
                if (GameData.IsDebug)
                    print("error============================" );
                
                GameData.getInstance().NetAvailable = 0;

                yield break;
            }

            GameData.getInstance().NetAvailable = 1;
            
            string JsonStr = getData.text;  

            if (GameData.IsDebug)
                print (JsonStr);
            JsonData data = JsonMapper.ToObject(JsonStr);
            
            string state = (string)data["state"];
            
            SaveKeyValue("iosid" , JsonStr , data);
			SaveKeyValue("activate",JsonStr,data);


			if (state.Equals("success"))
            {          
				int type = (int)data["type"];
                if (type == 1 ) // 获取数据
                {
					
					
                }
                else if ( type == 2) // 发送最高数据 
                {
					// Type 2 restores the best score and then the per-level score and star
					// strings, all for the current mode index.
					SaveKeyValue("score",null,data);
					SaveKeyValue("LevelScoreString",null,data);
					SaveKeyValue("LevelStarString",null,data);

                }
                else if (type == 3) // 请求活动
                {

                }
            }
            
            if ( state.Equals("error") )
                { 

				}
        }
    }
    
    public void SaveLevelStarAndScore(int score ,string stardata , string scoredata)
    {
        if (enableConnectService())
            StartCoroutine(PostLevelStarAndScore(score,
                                                stardata,
                                                scoredata ));
        else if ( GameData.IsDebug ) 
            print ("SaveLevelStarAndScore=Can not connect service");
    }
            
    /// <summary>
    /// Uploads gems, score and the two level strings. Transport errors and the reply's state are
    /// ignored and NetAvailable is not touched; only iosid is taken from a reply.
    /// </summary>
    IEnumerator PostLevelStarAndScore( int score , string stardata , string scoredata)
    {        
        string host = adaptationHost(GameData.getInstance().ServerHost,"7538");
               
        WWWForm form = new WWWForm();
        form.AddField("synctype","updatedata");
        form.AddField("appId" , GameData.getInstance().appId);
        if ( GameConfig.Platform == Constant.IPHONE )
            form.AddField("phoneType","iphone");
        else
            form.AddField("phoneType","android");
        form.AddField("phoneId" , GameData.getInstance().Phone_UUID);
        form.AddField( "gems", GameConfig.GEMNUM);
        form.AddField( "score", score);
        form.AddField("lStarString" , stardata );
        form.AddField("lScoreString" , scoredata );
        form.AddField("Ratio" , GameData.getInstance().PhoneRatio);
        form.AddField("PName" , GameData.getInstance().Phone_Name);
		form.AddField("Emails" , GameData.getInstance().UserEmails);

        WWW getData = new WWW(host,form);                
        
        yield return getData;
        if (getData.error != null)
        {
            //send data faield...

        }
        else
        {
            if (getData.text == string.Empty)
                yield break;
            string JsonStr = getData.text;
            JsonData data = JsonMapper.ToObject(JsonStr);
            string state = (string)data["state"];
            if (GameData.IsDebug)
                print(JsonStr);

            SaveKeyValue("iosid",JsonStr,data);

            if ( state.Equals("success") == true )
            {
                yield break ;
            }
            else if ( state.Equals("error") )
            {
                yield break;
            }
        }
    }


    /// <summary>
    /// enableConnectService does not throttle this call, so each call posts at once.
    /// </summary>
    public void SubmitTuiStatistics(string package , int adtype)
    {
        StartCoroutine(SubmitStatistics(package,adtype));
    }

    /// <summary>
    /// Posts to its own port and waits for the reply, but never reads it.
    /// </summary>
    IEnumerator SubmitStatistics( string package , int adtype)
    {
        string host = adaptationHost(GameData.getInstance().ServerHost,"7540");
        
        WWWForm form = new WWWForm();
        form.AddField("appId" , GameData.getInstance().appId);
        if ( GameConfig.Platform == Constant.IPHONE )
            form.AddField("phoneType","iphone");
        else
            form.AddField("phoneType","android");
        form.AddField("phoneId" , GameData.getInstance().Phone_UUID);
        form.AddField("packinfo" , package );
        form.AddField("adType" , adtype );
        form.AddField("isvalid" , 2 );
        
        WWW getData = new WWW(host,form);                
        yield return getData;
    }
       

    #endregion

    /// <summary>
    /// Allows a request when none has been allowed before, or when at least
    /// Constant.CONNECTSPACETIME seconds have passed since the last allowed one; refused calls
    /// leave the stamp unchanged. The stamp is Time.time rounded up. With a spacing of 10, an
    /// allowed call at 3.2 stores 4, a call at 12.5 is refused (8.5 &lt; 10), and a call at 14.1 is
    /// allowed and stores 15.
    /// </summary>
    private bool enableConnectService()
    {
        if ( lastConnectTime == -1)
        {
            lastConnectTime = Mathf.CeilToInt(Time.time);
            return true;
        }
        else
        {
            if ( Time.time - lastConnectTime < Constant.CONNECTSPACETIME )
                return false;
        }

        lastConnectTime = Mathf.CeilToInt(Time.time);
        return true;
    }

}
