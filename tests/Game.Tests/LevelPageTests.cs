/*
 * Drives the level select through a full scene built from the start program: the menu, Play, then
 * the first page of tiles, read back as text through Scene.Show. Open builds the scene over one
 * data folder with an optional assets host and extra prefs, always points ServerHost at a port
 * nothing listens on, and starts capturing the log. Tile finds a tile component among the scene
 * objects by its level id. The tests cover where the level list comes from, what a page shows,
 * page flips, tile taps, and the icon that moves after a cleared level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The level select (LevelPage, LevelSelectThume, LevelIcon, LevelLock) run from the start program's scene.
public class LevelPageTests : IDisposable
{
	const string NoHost = "http://127.0.0.1:7579/";	// nothing listens there: the text host and the server fail
	/// <summary>
	/// One folder per test instance, so repeated Open calls within a test keep the prefs and files
	/// saved by earlier starts.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory().FullName;
	readonly List<string> log = new List<string>();
	readonly Action<string> oldLog = EngineHost.Log;
	Scene scene;

	public void Dispose()
	{
		EngineHost.Log = oldLog;
		EngineHost.Reset();
		Directory.Delete(dir, true);
	}

	// A start with the --data dir: the menu, then Play, the level select's first page.
	string Open(string assets = NoHost, params string[] prefs)
	{
		// The ServerHost pref is appended after whatever prefs the caller passed.
		scene = Scene.Build(dir, 5, assets, prefs.Append("ServerHost=" + NoHost));
		EngineHost.Log = log.Add;
		scene.Wait(2);
		scene.Tap("PlayButton");
		scene.Wait(2);
		return scene.Show();
	}

	static LevelSelectThume Tile(int level)
	{
		// First throws if no tile has that id, and that fails the test.
		return EngineHost.SceneObjects.Select(g => g.GetComponent<LevelSelectThume>()).First(t => t != null && t.levelId == level);
	}

	[Fact]
	public void OpeningTakesLevelsTxtElseKeepsTheShippedList()
	{
		// With no host the shipped list of 20 levels from Resources is used. The first page holds
		// 16 tiles, so tile 17 is absent.
		string screen = Open();
		Assert.Equal(20, LevelConfig.total_level);
		Assert.True(((levelConfigUO)GameConfig.levelList[0]).isResources);
		Assert.Contains("tile 16 (395,585) locked", screen);
		Assert.DoesNotContain("tile 17", screen);

		// A second temp folder serves as the stub's file root and holds
		// GameConfig/BasketballToss/levels.txt.
		string files = Directory.CreateTempSubdirectory().FullName, list = Path.Combine(files, "GameConfig", "BasketballToss");
		Directory.CreateDirectory(list);
		// Writes a JSON array of 24 names, "l1" to "l24".
		File.WriteAllText(Path.Combine(list, "levels.txt"), "[" + string.Join(",", Enumerable.Range(1, 24).Select(i => "\"l" + i + "\"")) + "]");
		var server = GameServerStub.Start(null, files, 7576, 7577, 7578, 7581, log.Add);
		// The stub's files port 7581 is passed to Open as the assets host.
		try { Open("http://127.0.0.1:7581/"); }
		finally { server.Stop(); }
		Assert.Equal(24, LevelConfig.total_level);
		Assert.False(((levelConfigUO)GameConfig.levelList[0]).isResources);
		// GameData's star and score arrays grow to match the new level count.
		Assert.Equal(24, GameData.getInstance().LevelStarAry.Count);
		Assert.Equal(24, GameData.getInstance().LevelScoreAry.Count);

		// Reopening over the same folder still gives 24 levels, so the downloaded list was stored
		// there.
		Open();	// no host: the local copy
		Assert.Equal(24, LevelConfig.total_level);
		scene.Tap("flipNext");
		scene.Wait(1);
		// Page 2 holds tiles 17 to 24; tile 24 ends up on the page's second row, at y 315.
		Assert.Contains("tile 24 (395,315) locked", scene.Show());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PageShowsTextsStarsScoresLocksAndTheShakingCurrentLevel()
	{
		// The prefs give level 1 100 points and 3 stars and level 2 50 points and 1 star, so level
		// 3 is the current unlocked level and level 4 is locked.
		string screen = Open(NoHost, "LevelScoreString=100|50", "LevelStarString=3|1", "HighScore0=150");
		foreach (string text in new[] { "LEVEL SELECT", "Back", "More", "HighScore:" })
			Assert.Contains("text \"" + text + "\"", screen);
		Assert.Contains("number 150 (0,0) levelHighScore", screen);
		Assert.Contains("tile 1 (75,180) stars 3 score 100", screen);
		Assert.Contains("tile 2 (182,180) stars 1 score 50", screen);
		Assert.Contains("tile 3 (288,180) stars 0 score 0", screen);
		Assert.Contains("tile 4 (395,180) locked", screen);
		// Only the three unlocked tiles are clickable, listed by position.
		Assert.Contains("click LevelSelectThume (75,180) (182,180) (288,180)\n", screen);
		// The icon sits 40 above the current tile at (288,180).
		Assert.Contains("icon (288,140)", screen);
		Assert.DoesNotContain("lock (", screen);
		bool shook = false;
		// Over 60 steps of Scene.Dt the current tile must change scale at some point, while a
		// cleared tile never does.
		for (int i = 0; i < 60; i++, scene.Wait(Scene.Dt))
		{
			shook |= Tile(3).transform.localScale != Vector3.one;
			Assert.Equal(Vector3.one, Tile(2).transform.localScale);
		}
		Assert.True(shook);
	}

	[Fact]
	public void FlipsPagesAndBackAndMore()
	{
		Open();
		scene.Tap("flipNext");
		scene.Wait(1);
		string screen = scene.Show();
		Assert.Contains("tile 17 (75,180) locked", screen);
		Assert.Contains("tile 20 (395,180) locked", screen);
		// The trailing space keeps "tile 1" from matching tiles 17 to 20.
		Assert.DoesNotContain("tile 1 ", screen);
		Assert.Contains("hidden flipNext", screen);
		Assert.Contains("lock (", screen);
		Assert.DoesNotContain("icon", screen);
		scene.Tap("flipPrev");
		scene.Wait(1);
		screen = scene.Show();
		Assert.Contains("tile 1 (75,180) stars 0 score 0", screen);
		Assert.DoesNotContain("tile 17", screen);
		Assert.Contains("hidden flipPrev", screen);
		Assert.DoesNotContain("lock (", screen);
		Assert.Contains("icon (75,140)", screen);

		// Flip, then tap prev early; once the slide ends, page 2 must still be the one shown.
		scene.Tap("flipNext");
		scene.Wait(0.2f);
		scene.Tap("flipPrev");	// while the page slides: not taken
		scene.Wait(1);
		screen = scene.Show();
		Assert.Contains("tile 17 (75,180) locked", screen);
		Assert.DoesNotContain("tile 1 ", screen);

		scene.Tap("MoreButton");
		// MoreButton is forwarded to the Android interface as a MoreGame event.
		Assert.Contains("android: onEvent MoreGame ", log);
		scene.Tap("BackButton");
		scene.Wait(2);
		Assert.StartsWith("page MenuPage", scene.Show());
	}

	[Fact]
	public void SwipePagesTakeNoFlipWhileOneSlides()
	{
		EngineHost.Reset();
		// SwipePages is wired by hand, without a scene, so its slide lock is tested on its own.
		var pages = new GameObject().AddComponent<SwipePages>();
		pages.stage = new GameObject().AddComponent<Welrotec.Core.Display.Stage>();
		pages.pagesLink = new[] { new GameObject().AddComponent<SwipeOne>(), new GameObject().AddComponent<SwipeOne>() };
		pages.flipPrev = new GameObject().AddComponent<Welrotec.Core.Display.SimpleButton>();
		pages.flipNext = new GameObject().AddComponent<Welrotec.Core.Display.SimpleButton>();
		pages.Init();
		pages.NextPage();
		EngineHost.Run(0.2f);
		pages.PrevPage();
		EngineHost.Run(1);
		// After a next flip and an ignored prev, exactly one page object still has a parent.
		Assert.Equal(1, EngineHost.SceneObjects.Count(g => g.GetComponent<SwipeOne>() != null && g.transform.parent != null));
		// On the last of the two pages the next button is hidden.
		Assert.False(pages.flipNext.gameObject.activeSelf);
	}

	[Fact]
	public void TappingAnUnlockedTileShakesItThenOpensTheGame()
	{
		Open();
		scene.TapAt(182, 180);	// locked
		scene.Wait(1);
		// Tapping a locked tile leaves the level select in place.
		Assert.StartsWith("page LevelPage", scene.Show());
		scene.TapAt(75, 180);
		// A tap gives the tile an iTween for its shake and turns its collider off, so further taps
		// miss it.
		Assert.NotNull(Tile(1).GetComponent<iTween>());
		Assert.False(Tile(1).collider2D.enabled);
		scene.Wait(2);
		Assert.StartsWith("page MainPage", scene.Show());
		Assert.Equal(1, LevelConfig.current_level);
	}

	[Fact]
	public void AfterAClearedLevelTheIconWalksToTheNextAndARestartReadsItBack()
	{
		Open();
		scene.Tap("BackButton");
		scene.Wait(2);
		GameData.getInstance().SaveLevelResult(1, 500, 2);	// as MainPage does on a clear
		// before_level 1 and current_level 2 make the page move the icon from tile 1 to tile 2.
		LevelConfig.before_level = 1;
		LevelConfig.current_level = 2;
		scene.Tap("PlayButton");
		scene.Wait(0.5f);
		string screen = scene.Show();
		Assert.Contains("number 500 (0,0) levelHighScore", screen);
		Assert.Contains("tile 1 (75,180) stars 2 score 500", screen);
		Assert.Contains("tile 2 (182,180) stars 0 score 0", screen);
		Assert.Contains("tile 3 (288,180) locked", screen);
		Assert.Contains("icon (75,140)", screen);
		// Two seconds later the icon has reached tile 2, and before_level has been updated to
		// match.
		scene.Wait(2);
		Assert.Contains("icon (182,140)", scene.Show());
		Assert.Equal(2, LevelConfig.before_level);

		// A fresh start over the same folder shows the saved result with the icon already on tile
		// 2.
		screen = Open();
		Assert.Contains("number 500 (0,0) levelHighScore", screen);
		Assert.Contains("tile 1 (75,180) stars 2 score 500", screen);
		Assert.Contains("tile 3 (288,180) locked", screen);
		Assert.Contains("icon (182,140)", screen);
		Assert.Empty(EngineHost.Errors);
	}
}
