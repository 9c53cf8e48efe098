// The phone's messages to "AndroidManager", the package check and its lock page, the web level list first and the
// iPhone path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhoneTests : IDisposable
{
	/// <summary>
	/// Collects every line EngineHost.Log writes once Boot has rerouted it; the assertions search
	/// it, most of them for lines with the "android: onEvent " prefix.
	/// </summary>
	readonly List<string> log = new List<string>();
	/// <summary>
	/// Captured when the instance is built so that Dispose can put the host's logger back; xUnit
	/// builds a new instance for each test.
	/// </summary>
	readonly Action<string> oldLog = EngineHost.Log;
	Scene scene;

	/// <summary>
	/// Resets the static state the tests change, including the debug flag that IphoneStart turns
	/// on, so the next test does not start with it.
	/// </summary>
	public void Dispose()
	{
		EngineHost.Log = oldLog;
		GameData.IsDebug = false;
	}

	static string NewDir() { return Directory.CreateTempSubdirectory().FullName; }

	/// <summary>
	/// The log is hooked after Scene.Build, so only lines written during the wait and later are
	/// collected. Booting twice with the same dir acts as a restart over the saved data.
	/// </summary>
	void Boot(string dir, float wait = 2, string assets = null, params string[] prefs)
	{
		scene = Scene.Build(dir, 5, assets, prefs);
		EngineHost.Log = log.Add;
		scene.Wait(wait);
	}

	/// <summary>
	/// A false return means the message did not reach "AndroidManager", and the test fails there.
	/// </summary>
	void Send(string method, string arg) { Assert.True(scene.Send("AndroidManager", method, arg)); }

	[Fact]
	public void WrongPackageNameShowsLockPageWhoseButtonsCallThePhone()
	{
		Boot(NewDir());
		Assert.Contains("android: onEvent VerifyPackageId ", log);	// the start asks before the phone answers
		Send("LoadVerifyInfo", GameData.getInstance().packId);
		scene.Wait(2);
		Assert.StartsWith("page MenuPage", scene.Show());

		Send("LoadVerifyInfo", "com.other");
		scene.Wait(2);
		string screen = scene.Show();
		Assert.StartsWith("page LockPage", screen);
		foreach (string text in new[] { "Please download from google play!!", "Download", "More Game" })
			Assert.Contains("text \"" + text + "\"", screen);
		foreach (string button in new[] { "DownButtom", "MoreButtom", "FeedBackBtn" })
			Assert.True(scene.Tap(button));
		// The three start-up events come first, then one per tapped button. Substring(17) removes
		// the 17 characters of "android: onEvent ", so an empty argument leaves only a trailing
		// space, as in "MoreGame ".
		Assert.Equal(new[] { "VerifyPackageId ", "GetNetWork ", "RequestGameData ", "OpenGooglePlay " + GameData.getInstance().packId, "MoreGame ", "FeedBack " },
			log.Where(l => l.StartsWith("android: onEvent ")).Select(l => l.Substring(17)));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PhoneCallbacksSetScoresNetStateServerHostAndUserAndAreSaved()
	{
		string dir = NewDir();
		Boot(dir);
		GameData data = GameData.getInstance();
		Send("LeaderBoardScoreCallback", "500");
		Assert.True(GameConfig.GEMCHANGE);
		// Cleared by hand so the next send can show whether a lower score raises the flag again.
		GameConfig.GEMCHANGE = false;
		Send("LeaderBoardScoreCallback", "300");	// lower: kept 500
		Assert.False(GameConfig.GEMCHANGE);
		Send("LoadScoreDataCallBack", "100|200|300");
		Send("LoadScoreDataCallBack", "9");			// unlocks no further: ignored
		Send("CallBackNetState", "0");
		Assert.Equal(0, data.NetAvailable);
		Send("CallBackNetState", "1");
		Assert.Equal(1, data.NetAvailable);
		Send("BackUmengData", "1");
		Send("BackUmengData", "http://127.0.0.1/");
		Send("BackUserNameData", "me@example.org");
		Assert.Empty(EngineHost.Errors);

		// A second boot over the same dir checks that each callback above was saved, not just kept
		// in memory.
		Boot(dir);
		data = GameData.getInstance();
		Assert.Equal(500, data.getHighScore(0));
		// The level index starts at 1: level 2 gets 200, the second entry of "100|200|300".
		Assert.Equal(200, data.getScoreOflevel(2));
		Assert.Equal(4, LevelConfig.unlock_level);
		Assert.Equal(1, data.earn_gem);
		Assert.Equal("http://127.0.0.1/", data.ServerHost);
		Assert.Equal("me@example.org", data.UserEmails);
	}

	[Fact]
	public void WebLevelListLoadsFirstThenPagesStartOrPhoneShowsNetworkError()
	{
		string files = NewDir(), list = Path.Combine(files, "GameConfig", "BasketballToss");
		Directory.CreateDirectory(list);
		File.WriteAllText(Path.Combine(list, "levels.txt"), "[\"levels/level1\",\"levels/level2\",\"levels/level3\"]");
		// Only the file host is asked here; the other ports are moved off the game server's.
		var server = GameServerStub.Start(null, files, 7569, 7568, 7570, 7571, log.Add);
		try
		{
			// Waiting only Scene.Dt stops the clock before the list arrives, so the loading state
			// can still be checked.
			Boot(NewDir(), Scene.Dt, "http://127.0.0.1:7571/", "needloadWeb_Config=1");
			var view = (UpdateView)UnityEngine.Object.FindObjectOfType(typeof(UpdateView));
			Assert.NotNull(view);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(LoadView)));	// the spinner
			Assert.False(scene.Stage.mouseChildren);
			Assert.StartsWith("page none", scene.Show());

			scene.Wait(1);
			// A destroyed Unity object compares equal to null through Unity's overloaded ==, so
			// this checks that the update view was destroyed.
			Assert.True(view == null);
			Assert.True(scene.Stage.mouseChildren);
			Assert.True(scene.Tap("PlayButton"));
			scene.Wait(2);
			// One tile for each of the three entries written to levels.txt.
			Assert.Equal(3, scene.Show().Split('\n').Count(l => l.StartsWith("tile ")));
			Assert.Empty(EngineHost.Errors);
		}
		finally { server.Stop(); }

		// The server is stopped by now, so the same boot cannot fetch the list. It reports the
		// error to the phone and falls back to the menu.
		Boot(NewDir(), 1, "http://127.0.0.1:7571/", "needloadWeb_Config=1");
		Assert.Contains("android: onEvent ShowWindows Network Error|Please open the network to Update More game levels!", log);
		Assert.StartsWith("page MenuPage", scene.Show());
		Assert.Empty(EngineHost.Errors);
	}

	void IphoneStart()
	{
		GameData.IsDebug = true;	// the native calls stay off
		// The platform is switched after Boot, so the phone interface has to be set up again for
		// IphoneInterface to take effect.
		GameConfig.Platform = Constant.IPHONE;
		scene.Stage.InitPhoneInterface();
		scene.Wait(0.1f);
	}

	[Fact]
	public void IphoneSignsInSubmitsShowsBoardAndLoadsOwnScore()
	{
		Boot(NewDir());
		IphoneStart();
		GameData data = GameData.getInstance();
		Assert.IsType<IphoneInterface>(data.GameInterface);
		Assert.Contains("gamecenter: authenticate", log);

		GameData.IsDebug = false;	// SubmitScoreAuto reports only outside debug; no native call on its way
		data.saveHighScore(0, 700, true);
		Assert.Contains("gamecenter: report 700 " + data.leaderboardID[0], log);
		data.ShowLeaderBoard();
		Assert.Contains("gamecenter: leaderboard", log);
		Assert.Empty(EngineHost.Errors);

		// A new empty dir holds no saved score, so the 700 checked below has to come through the
		// iPhone start rather than from local files.
		Boot(NewDir());	// another phone of the same player
		IphoneStart();
		data = GameData.getInstance();
		Assert.Equal(700, (int)data.SubmitHighScore[0]);
		Assert.Equal(700, data.getHighScore(0));
		Assert.Empty(EngineHost.Errors);
	}
}
