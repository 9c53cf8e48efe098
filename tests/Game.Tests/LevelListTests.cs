/*
 * Tests three things: parsing of the level list, the shipped level files, and the number of map
 * pages. AnalysisJson fills the static GameConfig.levelList from a JSON array of names, along with
 * a flag saying whether the files come from Resources. Each test starts from a reset engine.
 * Dispose clears the list and the level and map counts, so no static state carries into other
 * tests.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using Xunit;

// The level list (LevelPage.AnalysisJson, the shipped levels) and LevelConfig's map pages.
public class LevelListTests : IDisposable
{
	public LevelListTests() { EngineHost.Reset(); }

	// The statics as a fresh start has them.
	public void Dispose()
	{
		GameConfig.levelList.Clear();
		LevelConfig.total_level = 0;
		LevelConfig.mapLength = 0;
		EngineHost.Reset();
	}

	[Fact]
	public void AnalysisJsonReplacesTheList()
	{
		var page = new GameObject().AddComponent<LevelPage>();
		// Parsing the shipped list and then a two-name list shows that the second call replaces
		// the list instead of appending to it.
		page.AnalysisJson(GameConfig.LocalConfig, true);
		page.AnalysisJson("[\"a\",\"b\"]", false);
		Assert.Equal(2, GameConfig.levelList.Count);
		var uo = (levelConfigUO)GameConfig.levelList[1];
		Assert.Equal("b", uo.levelFile);
		Assert.False(uo.isResources);
	}

	[Fact]
	public void ShippedLevelsLoadAndFitTheScreen()
	{
		var names = JsonMapper.ToObject(GameConfig.LocalConfig);
		Assert.True(names.Count > 16);
		for (int i = 0; i < names.Count; i++)
		{
			// UHttp.GetFileName turns each listed name into a file name, which is then loaded from
			// Resources as a TextAsset.
			var level = JsonMapper.ToObject((Resources.Load(UHttp.GetFileName((string)names[i], 1)) as TextAsset).text);
			Assert.True((int)level["time"] > 0);
			// The board width in design pixels, cols times BLOCKSIZE, must fit within the design
			// width.
			Assert.True((int)level["cols"] * GameConfig.BLOCKSIZE <= CoordinateSystem.Flash_DesignWidth);
			Assert.True(165 /* MainPage board top */ + (int)level["rows"] * GameConfig.BLOCKSIZE <= CoordinateSystem.Flash_DesignHeight);
		}
	}

	[Fact]
	public void SetMapLengthAddsPagesUntilEveryLevelHasAPoint()
	{
		LevelConfig.init();
		// mapLength is zeroed after init so that SetMapLength grows it from nothing. With 20
		// levels the test expects two pages and a map length of 32.
		LevelConfig.mapLength = 0;
		LevelConfig.total_level = 20;
		LevelConfig.SetMapLength();
		Assert.Equal(2, LevelConfig.map.Count);
		Assert.Equal(32, LevelConfig.mapLength);
	}
}
