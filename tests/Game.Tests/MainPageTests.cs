/*
 * Tests MainPage's static board rules on integer grids, then plays level 1 in the real scene.
 * Boards are int[x, y] with -1 for an empty cell. FindRuns returns runs as int arrays whose
 * element 4 is the length; RunPoints scores them and marks removed cells; Collapse drops gems and
 * reports where each one came from; Refill and FillBoard add random kinds; HasMove looks for a
 * swap that makes a line. The scene tests open tile 1, overwrite gem kinds, then tap, drag or
 * wait, and check the state, sounds, score and saved results.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using Xunit;

// MainPage's board rules, on plain boards of gem kinds (rows of digits, '.' = empty; t[x, y], y downwards).
public class MainPageRuleTests
{
	public MainPageRuleTests()
	{
		EngineHost.Reset();
	}

	static int[,] Board(params string[] rows)
	{
		// The width comes from the first row, so every row must be that long; '.' becomes -1 and a
		// digit becomes its kind.
		int[,] t = new int[rows[0].Length, rows.Length];
		for (int y = 0; y < rows.Length; y++)
			for (int x = 0; x < rows[0].Length; x++)
				t[x, y] = rows[y][x] == '.' ? -1 : rows[y][x] - '0';
		return t;
	}

	[Theory]
	[InlineData("11123", 3)]
	[InlineData("21111", 4)]
	[InlineData("11111", 5)]
	public void RunsOfThreeFourFiveInARowGoAsOne(string row, int length)
	{
		// The alternating 2/3 second row adds no run. For example, "21111" gives a single run of
		// 1s with length 4.
		ArrayList runs = MainPage.FindRuns(Board(row, "23232"));
		Assert.Single(runs);
		Assert.Equal(length, ((int[])runs[0])[4]);

		// the same run standing upright
		int[,] t = new int[2, 5];
		// Column 0 takes the row's digits from top to bottom; column 1 alternates 2 and 3, so it
		// can never form a run.
		for (int y = 0; y < 5; y++) { t[0, y] = row[y] - '0'; t[1, y] = 2 + y % 2; }
		runs = MainPage.FindRuns(t);
		Assert.Single(runs);
		// For an upright run, elements 2 and 3 are 0 and 1, and element 4 is the length.
		Assert.Equal(new[] { 0, 1, length }, new[] { ((int[])runs[0])[2], ((int[])runs[0])[3], ((int[])runs[0])[4] });
	}

	[Fact]
	public void CrossingRunsCountTheirSharedGemOnce()
	{
		// A 1 1 1 along the top and a 1 1 1 down column 1 share the gem at (1,0).
		int[,] t = Board(
			"1112",
			"2132",
			"3123");
		ArrayList runs = MainPage.FindRuns(t);
		Assert.Equal(2, runs.Count);

		bool[,] gone = new bool[4, 3];
		// RunPoints at chain 1 totals 50 for these two runs, and gone marks five distinct cells,
		// with the shared gem counted once.
		Assert.Equal(50, MainPage.RunPoints(runs, 1, gone).Sum());
		Assert.Equal(5, gone.Cast<bool>().Count(g => g));

		// Only pairs and empty cells here, so there are no runs.
		Assert.Empty(MainPage.FindRuns(Board("1212", "2121", "..11")));
	}

	[Fact]
	public void GemsFallIntoGapsAndNewOnesFillTheTop()
	{
		int[,] t = Board(
			"12",
			".3",
			"4.",
			"..");
		// For each cell, from gives the row its gem came from, or -1 where nothing landed. Column
		// 0 (1, empty, 4, empty) ends as empty, empty, 1, 4, filled from rows 0 and 2.
		int[,] from = MainPage.Collapse(t);
		Assert.Equal(new[] { -1, -1, 0, 2 }, new[] { from[0, 0], from[0, 1], from[0, 2], from[0, 3] });
		Assert.Equal(new[] { -1, -1, 0, 1 }, new[] { from[1, 0], from[1, 1], from[1, 2], from[1, 3] });
		Assert.Equal(new[] { 1, 4, 2, 3 }, new[] { t[0, 2], t[0, 3], t[1, 2], t[1, 3] });
		// Cells left empty at the top stay -1 until Refill.
		Assert.Equal(-1, t[0, 0]);

		MainPage.Refill(t);
		// After Refill no cell is -1; every cell holds a kind from 0 to GEMS_TYPES - 1.
		foreach (int k in t) Assert.InRange(k, 0, GameConfig.GEMS_TYPES - 1);
	}

	[Fact]
	public void NoMoveIsSeenWhenNoSwapMakesALine()
	{
		// In this 4x4 pattern of four kinds, no single swap lines up three.
		Assert.False(MainPage.HasMove(Board("1212", "3434", "1212", "3434")));
		// Swapping the first two gems turns 1211 into 2111.
		Assert.True(MainPage.HasMove(Board("1211", "3434")));
		// Swapping the pair in row 1 gives column 0 the kinds 1, 1, 1.
		Assert.True(MainPage.HasMove(Board("12", "21", "12", "34")));
	}

	[Fact]
	public void NewBoardHasNoLineAndAMove()
	{
		for (int seed = 0; seed < 20; seed++)
			foreach (int n in new[] { 3, 8 })	// most 3 x 3 boards without a line have no move either
			{
				// Setting the seed makes each board repeatable: 20 seeds at sizes 3 and 8.
				Random.seed = seed;
				int[,] t = new int[n, n];
				MainPage.FillBoard(t);
				Assert.Empty(MainPage.FindRuns(t));
				Assert.True(MainPage.HasMove(t));
			}
	}

	[Fact]
	public void RandomArrayShufflesACopy()
	{
		var list = new ArrayList { 1, 2, 3, 4 };
		// RandomArray returns a list with the same items and leaves the input's order unchanged.
		ArrayList shuffled = publicMethods.RandomArray(list);
		Assert.Equal(new[] { 1, 2, 3, 4 }, list.Cast<int>());
		Assert.Equal(new[] { 1, 2, 3, 4 }, shuffled.Cast<int>().OrderBy(k => k));
	}

	[Theory]
	[InlineData(51, 3)]
	[InlineData(50, 2)]
	[InlineData(26, 2)]
	[InlineData(25, 1)]
	public void StarsByTimeLeft(float left, int stars)
	{
		// With 100 as the full time: more than 50 left gives 3 stars and more than 25 gives 2; at
		// exactly 50 and exactly 25 the lower count applies.
		Assert.Equal(stars, MainPage.StarsFor(left, 100));
	}
}

// MainPage played in the start program's scene: level 1 (6 x 6, 90 s) opened by a tap on its tile.
public class MainPageTests : System.IDisposable
{
	/// <summary>
	/// One data folder per test instance, deleted in Dispose.
	/// </summary>
	readonly string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mainpage-" + System.Guid.NewGuid().ToString("N"));
	readonly System.Action<string> oldLog = EngineHost.Log;
	readonly System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
	Scene scene;
	MainPage page;

	public MainPageTests()
	{
		EngineHost.Log = s => log.Add(s);
	}

	public void Dispose()
	{
		EngineHost.Log = oldLog;
		EngineHost.Reset();
		if (System.IO.Directory.Exists(dir)) System.IO.Directory.Delete(dir, true);
	}

	// Menu, level select, tile 1; returns once the level tip has gone (or the page gave up).
	void OpenLevel()
	{
		// Builds the scene over this test's folder, then taps Play and tile 1 at (75,180).
		scene = Scene.Build(dir, 5);
		scene.Wait(2);
		scene.Tap("PlayButton");
		scene.Wait(2);
		scene.TapAt(75, 180);
		WaitFor(() => ScreenAdaptation.curPage is MainPage);
		page = (MainPage)ScreenAdaptation.curPage;
	}

	void WaitFor(System.Func<bool> done, float max = 10)
	{
		// Steps the engine in Scene.Dt increments for up to max seconds, then asserts the
		// condition, so a timeout fails the test.
		for (float t = 0; t < max && !done(); t += Scene.Dt) EngineHost.Step(Scene.Dt);
		Assert.True(done());
	}

	/// <summary>
	/// END_STATE also ends the wait, so loops don't hang when the level finishes during a move.
	/// </summary>
	void WaitPlay() { WaitFor(() => page.State == MainPage.PLAY_STATE || page.State == MainPage.END_STATE); }

	/// <summary>
	/// A cell's screen position is taken from its back tile and converted into the Flash design
	/// coordinates that TapAt expects.
	/// </summary>
	float X(int x, int y) { return CoordinateSystem.UnityXToFlashX(page.Backs[x, y].transform.position); }
	float Y(int x, int y) { return CoordinateSystem.UnityYToFlashY(page.Backs[x, y].transform.position); }
	void Tap(int x, int y) { scene.TapAt(X(x, y), Y(x, y)); }

	// Gem kinds a row a line (t[x, y], y downwards), set with Gem.setType.
	void SetBoard(params string[] rows)
	{
		// Changes only the kinds of the existing gems; rows go from top to bottom.
		for (int y = 0; y < rows.Length; y++)
			for (int x = 0; x < rows[y].Length; x++) page.Gems[x, y].setType(rows[y][x] - '0');
	}

	int Count(string line) { return log.FindAll(l => l == line).Count; }

	/// <summary>
	/// Reads the number shown at (240,65); gives an empty string when there is none.
	/// </summary>
	string ShownScore() { return System.Text.RegularExpressions.Regex.Match(scene.Show(), @"number (\d+) \(240,65\)").Groups[1].Value; }

	/// <summary>
	/// Each row is the one above shifted left by one, so no three equal kinds line up, and swapping
	/// (0,0) with (1,0) makes no line.
	/// </summary>
	static readonly string[] NoLine = { "012345", "123450", "234501", "345012", "450123", "501234" };

	[Fact]
	public void SwapWithoutALineSwapsBackAndInputWaitsForTheStart()
	{
		OpenLevel();
		// While the level tip is up, the page is in WAIT_STATE and taps make no sound.
		Assert.Equal(MainPage.WAIT_STATE, page.State);
		Assert.Contains("window LevelTip", scene.Show());
		Assert.Contains("text \"LEVEL:\"", scene.Show());
		SetBoard(NoLine);
		Tap(0, 0);
		Tap(1, 0);
		Assert.Equal(0, Count("sound: SelectClip") + Count("sound: SwapClip"));

		WaitPlay();
		Assert.Equal(1, Count("sound: BeginClip"));
		Gem a = page.Gems[0, 0], b = page.Gems[1, 0];
		Tap(0, 0);
		Tap(1, 0);
		Assert.Equal(MainPage.MOVE_STATE, page.State);
		scene.Wait(1);
		// One select sound on the first tap, then two swap sounds: one for the swap and one for
		// swapping back because no line formed.
		Assert.Equal(new[] { "sound: SelectClip", "sound: SwapClip", "sound: SwapClip" },
			log.FindAll(l => l == "sound: SelectClip" || l == "sound: SwapClip"));
		Assert.Same(a, page.Gems[0, 0]);
		Assert.Same(b, page.Gems[1, 0]);
		Assert.Equal(new[] { 0f, 0f, 0f }, new[] { a.x, a.y, b.y });
		Assert.Equal(MainPage.PLAY_STATE, page.State);
		Assert.Equal(0, page.Score);
	}

	[Fact]
	public void DraggedLineGoesItsCellsStayFinishedGemsFallAndTheScoreCountsUp()
	{
		OpenLevel();
		WaitPlay();
		// Row 4 has a 0 at column 2, above row 5 which starts 0 0 1.
		SetBoard("012345", "123450", "234501", "345012", "450123", "001312");
		// above is the gem over (0,5); dropped is the 0 that completes the line.
		Gem above = page.Gems[0, 4], dropped = page.Gems[2, 4];
		scene.Drag(X(2, 4), Y(2, 4), X(2, 5), Y(2, 5));	// 0 down into the bottom row: 0 0 0
		WaitPlay();

		// A run of three is worth at least 30.
		Assert.True(page.Score >= 30);
		Assert.True(Count("sound: GroupClip") > 0);
		// The cells of the cleared line become finished; (3,5) was not part of it.
		for (int x = 0; x < 3; x++) Assert.True(page.Backs[x, 5].finished);
		Assert.False(page.Backs[3, 5].finished);
		Assert.DoesNotContain(dropped, page.Gems.Cast<Gem>());
		// The gem from (0,4) has fallen into (0,5), and its y is 5 rows of BLOCKSIZE.
		Assert.Same(above, page.Gems[0, 5]);
		Assert.Equal(5 * GameConfig.BLOCKSIZE, above.y);
		foreach (Gem g in page.Gems) Assert.Equal(g.indexY * GameConfig.BLOCKSIZE, g.y);
		Assert.Empty(MainPage.FindRuns(page.BoardTypes()));

		// The shown score counts up over time; after 4 s it matches the real score.
		scene.Wait(4);
		Assert.Equal(page.Score.ToString(), ShownScore());
	}

	[Fact]
	public void CascadeScoresTimesItsChainAndShowsTheCombo()
	{
		OpenLevel();
		WaitPlay();
		var flown = new System.Collections.Generic.List<int>();
		// Collects the points carried by each flying score when it lands.
		page.addEventListener(Welrotec.Core.Events.Event.FLY_SCORE_END, e => flown.Add((int)e.data));
		// (0,4) <-> (0,5) makes 0 0 0 below; then 3 1 1 falls onto the 1 at (3,5): 1 1 1, chain 2
		SetBoard("012345", "123450", "234501", "345012", "011342", "300153");
		ComboTip combo = EngineHost.SceneObjects.Select(g => g.GetComponent<ComboTip>()).First(c => c != null);
		Tap(0, 4);
		Tap(0, 5);
		int shown = 0;
		// Records the combo number whenever the tip is visible, until play resumes.
		WaitFor(() => { if (combo.visible) shown = combo.TipNum.currentScore; return page.State == MainPage.PLAY_STATE; });
		Assert.True(shown >= 2);
		Assert.True(page.Score >= 90);
		scene.Wait(4);
		// The first line scores 30 at chain 1 and the second 60 at chain 2, so points grow with
		// the chain.
		Assert.Equal(new[] { 30, 60 }, flown.GetRange(0, 2));
		// The flying scores add up to the final score.
		Assert.Equal(page.Score, flown.Sum());
	}

	[Fact]
	public void NoMoveLeftShowsNoMoreWhileTheSameGemsAreShuffledToAMoveAndNoLine()
	{
		OpenLevel();
		WaitPlay();
		SetBoard("012345", "123450", "234501", "345012", "450123", "001312");
		Tap(2, 4);
		Tap(2, 5);	// 0 0 0 in the bottom row; then, as the gems fall, a board without a move
		WaitFor(() => page.State == MainPage.FALL_STATE);
		// The board is overwritten while the gems fall, so the check that follows the fall finds
		// no move.
		SetBoard("121212", "343434", "121212", "343434", "121212", "343434");
		// The sorted kinds before the shuffle, to compare with the kinds after it.
		int[] kinds = page.BoardTypes().Cast<int>().OrderBy(k => k).ToArray();
		WaitFor(() => page.State == MainPage.NOMORE_STATE);
		Assert.Contains("window NoMore", scene.Show());
		WaitPlay();
		// The shuffle keeps the same kinds in the same numbers.
		Assert.Equal(kinds, page.BoardTypes().Cast<int>().OrderBy(k => k).ToArray());
		Assert.Empty(MainPage.FindRuns(page.BoardTypes()));
		Assert.True(MainPage.HasMove(page.BoardTypes()));
		Assert.DoesNotContain("window NoMore", scene.Show());
	}

	[Fact]
	public void TimeUpLosesSavesNothingAndGoesBack()
	{
		OpenLevel();
		WaitPlay();
		// Level 1 allows 90 s: the page is still playing at 89 s and has ended by 90.5 s.
		scene.Wait(89);
		Assert.Equal(MainPage.PLAY_STATE, page.State);
		scene.Wait(1.5f);
		Assert.Equal(MainPage.END_STATE, page.State);
		Assert.Equal(1, Count("sound: GameOverClip"));
		Assert.Contains("timer 0%", scene.Show());
		// Taps after time runs out make no select sound.
		Tap(0, 0);
		Assert.Equal(0, Count("sound: SelectClip"));

		WaitFor(() => ScreenAdaptation.curPage is LevelPage);
		scene.Wait(1);
		// A lost level saves no stars, unlocks nothing and leaves current_level at 1.
		Assert.Equal(0, GameData.getInstance().getStarOfLevel(1));
		Assert.Equal(1, LevelConfig.unlock_level);
		Assert.Equal(1, LevelConfig.current_level);
		Assert.Contains("tile 2 (182,180) locked", scene.Show());
	}

	[Fact]
	public void UnreadableLevelSaysSoAndGoesBack()
	{
		scene = Scene.Build(dir, 5);
		scene.Wait(2);
		scene.Tap("PlayButton");
		scene.Wait(2);
		// Replaces level 1's entry with a name that has no file in Resources.
		GameConfig.levelList[0] = new levelConfigUO { levelFile = "levels/none", isResources = true };
		scene.TapAt(75, 180);
		scene.Wait(1);
		Assert.Contains("level 1 (levels/none) can not be read", log);
		// The failed read sets the entry's Check to false.
		Assert.False(((levelConfigUO)GameConfig.levelList[0]).Check);
		Assert.Contains("text \"Level load failed\"", scene.Show());
		WaitFor(() => ScreenAdaptation.curPage is LevelPage);
	}

	// A level from the text host is kept, and read from that copy when the host is gone.
	[Fact]
	public void WebLevelIsKeptAndReadOfflineFromTheCopy()
	{
		string d = System.AppContext.BaseDirectory;
		while (!System.IO.Directory.Exists(System.IO.Path.Combine(d, "stubs/GameServer"))) d = System.IO.Path.GetDirectoryName(d);
		var server = GameServerStub.Start(null, System.IO.Path.Combine(d, "stubs/GameServer/files"), 7586, 7587, 7588, 7589, log.Add);
		try
		{
			scene = Scene.Build(dir, 5, "http://127.0.0.1:7589/");
			scene.Wait(2);
			scene.Tap("PlayButton");
			scene.Wait(2);
			// With the host up, the list came from the host rather than from Resources.
			Assert.False(((levelConfigUO)GameConfig.levelList[0]).isResources);
			scene.TapAt(75, 180);
			WaitFor(() => scene.Show().Contains("board 6x6"));
		}
		finally { server.Stop(); }
		Assert.Contains("server: GET 7589 /GameConfig/BasketballToss/levels/level1", log);
		// The restart has no assets host, so the board must come from the copy the first run kept.
		OpenLevel();
		WaitFor(() => scene.Show().Contains("board 6x6"));
		Assert.DoesNotContain(log, l => l.Contains("can not be read"));
	}

	// Level 1 cleared through taps (each time a line is set up over an unfinished cell), then saved.
	[Fact]
	public void LevelClearedThroughTapsIsSavedAndUnlocksTheNext()
	{
		OpenLevel();
		WaitPlay();
		int moves = 0;
		while (page.State != MainPage.END_STATE)
		{
			int cx = -1, cy = -1;
			// Finds the first unfinished cell in reading order.
			for (int y = 0; y < 6 && cx < 0; y++)
				for (int x = 0; x < 6 && cx < 0; x++)
					if (!page.Backs[x, y].finished) { cx = x; cy = y; }
			// Capping x0 at 3 keeps x0 + 2 inside the 6 columns; y1 is the row above cy, or the
			// row below when cy is the top row.
			int x0 = System.Math.Min(cx, 3), y1 = cy > 0 ? cy - 1 : cy + 1;
			// Puts 0 0 1 on row cy and a 0 at (x0+2, y1); swapping that 0 in makes 0 0 0 over the
			// unfinished cell.
			page.Gems[x0, cy].setType(0);
			page.Gems[x0 + 1, cy].setType(0);
			page.Gems[x0 + 2, cy].setType(1);
			page.Gems[x0 + 2, y1].setType(0);
			Tap(x0 + 2, y1);
			Tap(x0 + 2, cy);
			WaitPlay();
			// The loop is capped at 36 moves, one per cell of the 6x6 board.
			Assert.True(++moves < 36);
		}
		int score = page.Score;
		Assert.Equal(1, Count("sound: LevelClearClip"));
		// A clear sets current_level to 2 and before_level to 1, which the level select uses to
		// move the icon.
		Assert.Equal(2, LevelConfig.current_level);
		Assert.Equal(1, LevelConfig.before_level);
		WaitFor(() => ScreenAdaptation.curPage is LevelPage);
		scene.Wait(3);
		// Clearing the level within the time gives 3 stars.
		Assert.Contains("tile 1 (75,180) stars 3 score " + score, scene.Show());
		Assert.DoesNotContain("tile 2 (182,180) locked", scene.Show());
		Assert.Empty(EngineHost.Errors);

		// a new start with the same data
		scene = Scene.Build(dir, 6);
		scene.Wait(2);
		scene.Tap("PlayButton");
		scene.Wait(2);
		Assert.Contains("tile 1 (75,180) stars 3 score " + score, scene.Show());
		Assert.DoesNotContain("tile 2 (182,180) locked", scene.Show());
		// The mode 0 high score equals level 1's score, since it is the only cleared level.
		Assert.Equal(score, GameData.getInstance().getHighScore(0));
	}
}
