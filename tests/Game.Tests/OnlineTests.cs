// Online play from the start program's scene against the server stand-in on 127.0.0.1 (the game's
// server ports 7538-7540 are fixed in its code; files on 7941): online config, recommend-app popup (and the
// iPhone-only rate popup), flow ad, player data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests : IDisposable
{
	/// <summary>
	/// server gets the stub's log lines; every read and write of it happens under a lock on it.
	/// </summary>
	readonly List<string> log = new List<string>(), server = new List<string>();
	readonly Action<string> oldLog = EngineHost.Log;
	GameServerStub stub;

	void Serve()
	{
		// Finds stubs/GameServer above the test binaries, then starts the stub with brand.json and
		// with files served on 7941.
		string d = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(d, "stubs/GameServer"))) d = Path.GetDirectoryName(d);
		d = Path.Combine(d, "stubs/GameServer");
		stub = GameServerStub.Start(Path.Combine(d, "brand.json"), Path.Combine(d, "files"), filesPort: 7941,
			log: s => { lock (server) server.Add(s); });
	}

	Scene Boot(string dir, params string[] prefs)
	{
		// The assets host is the stub's files port; ServerHost is appended after the caller's
		// prefs.
		var scene = Scene.Build(dir, 5, "http://127.0.0.1:7941/", prefs.Append("ServerHost=http://127.0.0.1/"));
		EngineHost.Log = log.Add;
		scene.Wait(1);
		return scene;
	}

	static string NewDir() { return Directory.CreateTempSubdirectory().FullName; }
	bool Server(string s) { lock (server) return server.Any(l => l.Contains(s)); }
	bool Logged(string s) { return log.Any(l => l.Contains(s)); }

	public void Dispose()
	{
		stub?.Stop();
		EngineHost.Log = oldLog;
		// One test switches Platform to iPhone, so Android is set back here.
		GameConfig.Platform = Constant.ANDROID;
	}

	[Fact]
	public void OnlineConfigLandsInGameDataAndPrefsOnlyFromTheServer()
	{
		// Without a server the online fields keep their defaults: NetAvailable 0, empty strings
		// and a rate of 0.
		Boot(NewDir());
		var data = GameData.getInstance();
		Assert.Equal((0, "", "", 0), (data.NetAvailable, data.RateAppId, data.tujian_icon, data.tuijian_Rate));
		Serve();
		string dir = NewDir();
		Boot(dir);
		// Booting posts a branddata sync to port 7539.
		Assert.True(Server("POST 7539 / synctype=branddata appId=48 phoneType=android ver=0"));
		Assert.Equal(1, GameData.getInstance().NetAvailable);
		stub.Stop();
		Boot(dir);	// no server now: the saved prefs bring it all back
		data = GameData.getInstance();
		// NetAvailable is not brought back from prefs; it depends only on the current start.
		Assert.Equal(0, data.NetAvailable);
		Assert.Equal(("000000001", 1, 1, 1, 1, 10), (data.RateAppId, data.web_config_version, data.updateVersion,
			data.update_time_cha, data.InAdShow, data.tuijian_Rate));
		Assert.Equal(("tuiicon", "com.example.tuiapp", "flowicon", "com.example.flowapp", "Try Sample Puzzle, it is free!"),
			(data.tujian_icon, data.tujian_appId, data.flowtujian_icon, data.flowtui_appleId, data.flowAppInfo));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RecommendAppPopupKeepsItsIconViewOpensTheStoreOnceCloseJustCloses()
	{
		Serve();
		string dir = NewDir();
		var scene = Boot(dir);
		var page = ScreenAdaptation.curPage;
		page.showTuijianApp(true);	// the first time it only fetches the icon and keeps it
		scene.Wait(1);
		Assert.True(Server("GET 7941 /images/icon/tuiicon.png"));
		// Fetched images are saved under Resources in the data folder.
		Assert.True(File.Exists(Path.Combine(dir, "Resources/tuiicon.png")));
		Assert.DoesNotContain("window", scene.Show());
		var http = new GameObject().AddComponent<UHttp>();	// an image by its full address
		bool loaded = false;
		http.addEventListener(UHttp.EVENT_HTTP_LOADCOMPLETE, () => loaded = true);
		http.Read("http://127.0.0.1:7941/images/icon/flowicon.png", UHttp.image);
		scene.Wait(1);
		Assert.True(loaded);
		Assert.True(File.Exists(Path.Combine(dir, "Resources/flowicon.png")));
		page.showTuijianApp(true);
		scene.Wait(1);
		// The second call, with the icon now on disk, shows the popup.
		Assert.Contains("window Popup (240,400): wintop winImageload wincenterbutton view winButtomButton close", scene.Show());
		var icon = (winImageload)UnityEngine.Object.FindObjectOfType(typeof(winImageload));
		Assert.Equal("tuiicon.png", icon.Images.GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(scene.Tap("close"));
		scene.Wait(1);
		Assert.DoesNotContain("window", scene.Show());
		// Closing neither opens the store nor posts to 7540.
		Assert.False(Logged("OpenGooglePlay") || Server("7540"));
		page.showTuijianApp(true);	// the time gate holds
		Assert.DoesNotContain("window", scene.Show());
		// Setting LastPopTuiTimes to 1 lets the popup past its gate again.
		PlayerPrefs.SetInt("LastPopTuiTimes", 1);
		page.showTuijianApp(true);
		scene.Wait(1);
		Assert.True(scene.Tap("view"));
		scene.Wait(1);
		Assert.True(Logged("android: onEvent OpenGooglePlay com.example.tuiapp"));
		// Pressing view posts a record with adType 1 to 7540.
		Assert.True(Server("POST 7540 / appId=48 phoneType=android phoneId=" + GameData.getInstance().Phone_UUID
			+ " packinfo=com.example.tuiapp adType=1 isvalid=2"));
		// After a view the app is not offered again, even with the gate reset.
		PlayerPrefs.SetInt("LastPopTuiTimes", 1);
		page.showTuijianApp(true);	// not offered again
		page.ShowPopUpRate(true);	// the rate popup is iPhone-only
		Assert.DoesNotContain("window", scene.Show());
		GameConfig.Platform = Constant.IPHONE;
		page.ShowPopUpRate(true);
		Assert.Contains("wincenterbutton like wincenterbutton nolike winButtomButton close", scene.Show());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FlowAdShowsTheAppInfoAndAPressOpensTheStoreForGood()
	{
		Serve();
		string dir = NewDir();
		var scene = Boot(dir, "com.example.tuiapp_tui=1");	// no recommend popup over it
		scene.Tap("HighButton");	// the high page loads the icon
		scene.Wait(2);
		scene.Tap("BackButtom");
		scene.Wait(2);
		Assert.True(Server("GET 7941 /images/icon/flowicon.png"));
		Assert.True(File.Exists(Path.Combine(dir, "Resources/flowicon.png")));
		string screen = scene.Show();
		Assert.Contains("text \"TRY SAMPLE PUZZLE, IT IS FREE!\"", screen);
		// The flow ad's button sits at (70,50).
		Assert.Contains("click Btn (70,50)", screen);
		Assert.True(scene.Tap("Btn"));
		scene.Wait(1);
		Assert.True(Logged("android: onEvent OpenGooglePlay com.example.flowapp"));
		// The flow ad's press is posted with adType 2.
		Assert.True(Server("packinfo=com.example.flowapp adType=2 isvalid=2"));
		// After a press the button stays gone, also after visiting another page.
		Assert.DoesNotContain("click Btn", scene.Show());
		scene.Tap("HighButton");
		scene.Wait(2);
		Assert.DoesNotContain("click Btn", scene.Show());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PlayerDataPostedOnALevelClearComesBackToTheSamePhoneOnly()
	{
		Serve();
		var scene = Boot(NewDir());
		scene.Wait(6);	// one server call per 5 s of game time
		string phone = GameData.getInstance().Phone_UUID;
		GameData.getInstance().SaveLevelResult(1, 2810, 3);	// what a cleared level 1 does
		scene.Wait(0.1f);
		// SaveLevelResult posts the score and star string to 7538.
		Assert.True(Server("POST 7538 / synctype=updatedata appId=48 phoneType=android phoneId=" + phone
			+ " gems=0 score=2810 lStarString=3"));
		foreach (string id in new[] { "other", phone })
		{
			// Each boot sets Phone_UUID through prefs: first another id, then the id that posted
			// the result.
			scene = Boot(NewDir(), "Phone_UUID=s:" + id);
			scene.Wait(6);
			// RequestGameData is sent to AndroidManager as a message.
			scene.Send("AndroidManager", "RequestGameData");
			scene.Wait(0.1f);
			var data = GameData.getInstance();
			Assert.True(Server("POST 7538 / synctype=updatedata appId=48 phoneType=android phoneId=" + id + " Ratio="));
			// Only the same phone gets its 2810 points and 3 stars back, with level 2 unlocked;
			// the other id gets zeros and only level 1.
			Assert.Equal(id == phone ? (2810, 3, 2810, 2) : (0, 0, 0, 1),
				(data.getScoreOflevel(1), data.getStarOfLevel(1), data.getHighScore(0), LevelConfig.unlock_level));
		}
		Assert.Empty(EngineHost.Errors);
	}
}
