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
		int[,] t = new int[rows[0].Length, rows.Length];
		for (int y = 0; y < rows.Length; y++)
			for (int x = 0; x < rows[0].Length; x++)
				t[x, y] = rows[y][x] == '.' ? -1 : rows[y][x] - '0';
		return t;
	}

	static int Total(int[] points)
	{
		int n = 0;
		foreach (int p in points) n += p;
		return n;
	}

	static int[] Kinds(int[,] t)
	{
		int[] n = new int[10];
		foreach (int k in t) n[k]++;
		return n;
	}

	[Theory]
	[InlineData("11123", 3)]
	[InlineData("21111", 4)]
	[InlineData("11111", 5)]
	public void RunsOfThreeFourFiveInARowGoAsOne(string row, int length)
	{
		ArrayList runs = MainPage.FindRuns(Board(row, "23232"));
		Assert.Single(runs);
		Assert.Equal(length, ((int[])runs[0])[4]);

		// the same run standing upright
		int[,] t = new int[2, 5];
		for (int y = 0; y < 5; y++) { t[0, y] = row[y] - '0'; t[1, y] = 2 + y % 2; }
		runs = MainPage.FindRuns(t);
		Assert.Single(runs);
		Assert.Equal(new[] { 0, 1, length }, new[] { ((int[])runs[0])[2], ((int[])runs[0])[3], ((int[])runs[0])[4] });
	}

	[Fact]
	public void CrossingRunsCountTheirSharedGemOnceAndChainMultiplies()
	{
		int[,] t = Board(
			"1112",
			"2132",
			"3123");
		ArrayList runs = MainPage.FindRuns(t);
		Assert.Equal(2, runs.Count);

		bool[,] gone = new bool[4, 3];
		Assert.Equal(50, Total(MainPage.RunPoints(runs, 1, gone)));
		int marked = 0;
		foreach (bool g in gone) if (g) marked++;
		Assert.Equal(5, marked);
		Assert.Equal(100, Total(MainPage.RunPoints(runs, 2, new bool[4, 3])));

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
		int[,] from = MainPage.Collapse(t);
		Assert.Equal(new[] { -1, -1, 0, 2 }, new[] { from[0, 0], from[0, 1], from[0, 2], from[0, 3] });
		Assert.Equal(new[] { -1, -1, 0, 1 }, new[] { from[1, 0], from[1, 1], from[1, 2], from[1, 3] });
		Assert.Equal(new[] { 1, 4, 2, 3 }, new[] { t[0, 2], t[0, 3], t[1, 2], t[1, 3] });
		Assert.Equal(-1, t[0, 0]);

		MainPage.Refill(t);
		foreach (int k in t) Assert.InRange(k, 0, GameConfig.GEMS_TYPES - 1);
	}

	[Fact]
	public void NoMoveIsSeenAndShuffleKeepsTheGemsLeavingAMoveAndNoLine()
	{
		int[,] t = Board(
			"1212",
			"3434",
			"1212",
			"3434");
		Assert.False(MainPage.HasMove(t));
		Assert.True(MainPage.HasMove(Board("1211", "3434")));
		Assert.True(MainPage.HasMove(Board("12", "21", "12", "34")));

		int[] before = Kinds(t);
		Random.seed = 7;
		MainPage.Shuffle(t);
		Assert.Equal(before, Kinds(t));
		Assert.Empty(MainPage.FindRuns(t));
		Assert.True(MainPage.HasMove(t));
	}

	[Fact]
	public void NewBoardHasNoLineAndAMove()
	{
		for (int seed = 0; seed < 20; seed++)
		{
			Random.seed = seed;
			int[,] t = new int[8, 8];
			MainPage.FillBoard(t);
			Assert.Empty(MainPage.FindRuns(t));
			Assert.True(MainPage.HasMove(t));
		}
	}

	[Theory]
	[InlineData(51, 3)]
	[InlineData(50, 2)]
	[InlineData(26, 2)]
	[InlineData(25, 1)]
	[InlineData(1, 1)]
	public void StarsByTimeLeft(float left, int stars)
	{
		Assert.Equal(stars, MainPage.StarsFor(left, 100));
	}
}
