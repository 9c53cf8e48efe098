/*
 * Checks that GameData's saved level results, settings and high score come back after a simulated
 * restart. The constructor resets the engine, points persistentDataPath at a new temp folder and
 * sends EngineHost.Log into a list. Dispose puts the previous logger back and deletes the folder.
 * Start repeats a stage start (getInstance, InitAry, InitGameData), so a second call rereads what
 * the first instance stored. Parallel runs are turned off for the whole assembly because these
 * tests share static engine, GameData and LevelConfig state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// GameBaseData: what it saves through PlayerPrefs comes back on the next start.
public class GameDataTests : IDisposable
{
	/// <summary>
	/// A new GUID in the folder name keeps one test's saved files out of the next.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "gamedata-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Kept so Dispose can restore whatever logger was active before the test.
	/// </summary>
	readonly Action<string> oldLog = EngineHost.Log;
	readonly List<string> log = new List<string>();

	public GameDataTests()
	{
		// Reset comes first so the path, logger and statics set below apply to a clean engine.
		EngineHost.Reset();
		Application.persistentDataPath = dir;
		EngineHost.Log = s => log.Add(s);
		GameData.IsDebug = false;
		LevelConfig.total_level = 0;
		// Stores a host in prefs so the first test can check that InitGameData reads it back into
		// ServerHost.
		publicMethods.SaveStringPrefs("ServerHost", "http://127.0.0.1/");
	}

	public void Dispose()
	{
		EngineHost.Log = oldLog;
		EngineHost.Reset();
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	// What Stage.Init does with the data on a start.
	static GameData Start()
	{
		GameData data = GameData.getInstance();
		data.InitAry();
		data.InitGameData();
		return data;
	}

	[Fact]
	public void FreshStartUnlocksLevelOneAndReadsSavedSettings()
	{
		GameData data = Start();
		Assert.Equal(1, LevelConfig.unlock_level);
		Assert.Equal(0, data.getHighScore(data.levelMode_Index));
		Assert.Equal("http://127.0.0.1/", data.ServerHost);
		Assert.True(data.sound);

		data.sound = false;
		// A second Start reads the flag back, so setting sound on the instance must have stored
		// it.
		Assert.False(Start().sound);
	}

	[Fact]
	public void ClearedLevelKeepsBestUnlocksNextAndSumsHighScore()
	{
		GameData data = Start();
		// Gives SaveLevelResult an interface to report through; the interface's messages reach the
		// captured log.
		data.GameInterface = new GameObject("AndroidManager").AddComponent<AndroidInterface>();

		// Level 1 is saved twice, and the larger value of each is kept: score 100 from the first
		// call, stars 3 from the second.
		data.SaveLevelResult(1, 100, 2);
		data.SaveLevelResult(1, 50, 3);
		data.SaveLevelResult(2, 70, 1);

		// Scores and stars go out as '|'-joined strings, one entry per level in order: levels 1
		// and 2 give 100|70.
		Assert.Contains(log, l => l.Contains("SaveScoreString 100|70"));
		Assert.Contains(log, l => l.Contains("SaveStarString 3|1"));

		data = Start();
		Assert.Equal(100, data.getScoreOflevel(1));
		Assert.Equal(3, data.getStarOfLevel(1));
		Assert.Equal(70, data.getScoreOflevel(2));
		Assert.Equal(0, data.getScoreOflevel(3));
		Assert.Equal(3, LevelConfig.unlock_level);
		// The high score is the sum of the best scores: 100 + 70 = 170.
		Assert.Equal(170, data.getHighScore(data.levelMode_Index));
	}

	[Fact]
	public void LoadGameDataTakesPipeSeparatedValues()
	{
		GameData data = Start();
		// Each string is split on '|', one value per level, starting at level 1.
		data.LoadGameData(data.levelMode_Index, "score", "10|0|30");
		data.LoadGameData(data.levelMode_Index, "star", "3|0|5");

		data = Start();
		Assert.Equal(10, data.getScoreOflevel(1));
		Assert.Equal(0, data.getScoreOflevel(2));
		Assert.Equal(30, data.getScoreOflevel(3));
		Assert.Equal(3, data.getStarOfLevel(1));
		Assert.Equal(0, data.getStarOfLevel(2));
		// The 5 stored for level 3 reads back as 3, so stars are held to at most three.
		Assert.Equal(3, data.getStarOfLevel(3));
		// Levels 1 to 3 all have entries, even level 2 with its zeros, so level 4 is the one
		// unlocked.
		Assert.Equal(4, LevelConfig.unlock_level);
	}
}
