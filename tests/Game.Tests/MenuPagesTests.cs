// Menu, help and high-score pages: every button from the start program's scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuPagesTests
{
	/// <summary>
	/// The sound each button press logs while sound is on.
	/// </summary>
	const string Button = "sound: ButtonClip";
	readonly List<string> log = new List<string>();
	Scene scene;

	void Boot(params string[] prefs)
	{
		// Each Boot uses a new temp folder, so prefs from an earlier boot don't carry over; prefs
		// passed in are added.
		scene = Scene.Build(Directory.CreateTempSubdirectory().FullName, 5, null, prefs);
		// Trailing whitespace is trimmed so that log entries compare exactly.
		EngineHost.Log = s => log.Add(s.TrimEnd());
		scene.Wait(2);
	}

	// Taps the field NAME of the current page, waits, and gives what was printed meanwhile.
	string[] Tap(string name, float wait = 0)
	{
		// Clearing first means the result holds only what this tap and wait printed.
		log.Clear();
		Assert.True(scene.Tap(name));
		scene.Wait(wait);
		return log.ToArray();
	}

	static string Page() { return ScreenAdaptation.curPage.GetType().Name; }

	static float CameraX() { return Camera.main.transform.position.x; }

	/// <summary>
	/// Counts scene objects that have a PageInterface, to check that the old page is removed after
	/// a slide.
	/// </summary>
	static int Pages() { return EngineHost.SceneObjects.Count(g => g.GetComponent<PageInterface>() != null); }

	[Fact]
	public void MenuButtonsReachTheirPagesAndThePhone()
	{
		Boot();
		Assert.Contains("hidden FeedBackBtn SoundX", scene.Show());	// InAdShow 0 hides it
		Assert.Equal(new[] { Button }, Tap("PlayButton", 0.2f));
		Assert.Equal(2, Pages());	// the level page slides in: camera on its way, the menu still there
		Assert.InRange(CameraX(), 0.1f, 4.7f);
		scene.Wait(1);
		Assert.Equal("LevelPage", Page());
		Assert.Equal(1, Pages());
		Assert.Equal(0, CameraX());
		// The level page's back button is BackButton, while the help and high pages use
		// BackButtom.
		foreach (var (back, button, page) in new[] { ("BackButton", "HelpButton", "HelpPage"), ("BackButtom", "HighButton", "HighPage") })
		{
			Tap(back, 1);
			Assert.Equal(new[] { Button }, Tap(button, 1));
			Assert.Equal(page, Page());
		}
		Tap("BackButtom", 1);
		Assert.Equal(new[] { Button, "android: onEvent MoreGame" }, Tap("MoreButton"));
		Assert.Equal(new[] { Button, "android: onEvent ShowLeaderBoard" }, Tap("RankBtn"));
		// FeedBackBtn is hidden, so the tap finds nothing.
		Assert.False(scene.Tap("FeedBackBtn"));

		// With InAdShow 1 the feedback button is shown and forwards a FeedBack event.
		Boot("InAdShow=1");
		Assert.Equal(new[] { Button, "android: onEvent FeedBack" }, Tap("FeedBackBtn"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SoundBtnSilencesButtonsUntilPressedAgain()
	{
		Boot();
		Assert.Equal(new[] { Button }, Tap("SoundBtn"));
		Assert.False(GameData.getInstance().sound);
		Assert.Contains("shown RankBtn SoundBtn SoundX", scene.Show());
		// With sound off button taps log nothing, and so does the SoundBtn tap that turns sound
		// back on.
		Assert.Empty(Tap("HelpButton", 1));
		Assert.Empty(Tap("BackButtom", 1));
		Assert.Empty(Tap("SoundBtn"));
		Assert.True(GameData.getInstance().sound);
		// SoundX is hidden again once sound is back on.
		Assert.Contains("hidden FeedBackBtn SoundX", scene.Show());
		Assert.Equal(new[] { Button, "android: onEvent MoreGame" }, Tap("MoreButton"));
	}

	[Fact]
	public void HelpPageShowsItsTextsAndGoesBackToTheMenu()
	{
		Boot();
		Tap("HelpButton", 1);
		string screen = scene.Show();
		foreach (string text in new[] { "Help", "Destroy gems by creating lines", "Move the gems", "Do not forget" })
			Assert.Contains("text \"" + text, screen);
		Assert.Equal(new[] { Button, "android: onEvent MoreGame" }, Tap("MoreButton"));
		Assert.Equal(new[] { Button }, Tap("BackButtom", 0.2f));
		Assert.InRange(CameraX(), -4.7f, -0.1f);	// sliding the other way
		scene.Wait(1);
		Assert.Equal("MenuPage", Page());
	}

	[Fact]
	public void HighPageShowsTheSavedHighScoreAndItsButtonsWork()
	{
		Boot("HighScore0=1234");
		Tap("HighButton", 1);
		string screen = scene.Show();
		Assert.Contains("text \"HighScore\"", screen);
		Assert.Contains("number 1234 (0,0) HighNum", screen);
		Assert.Equal(new[] { Button, "android: onEvent MoreGame" }, Tap("MoreButtom"));
		Assert.Equal(new[] { Button, "android: onEvent ShowLeaderBoard" }, Tap("RankButtom"));
		Assert.Equal(new[] { Button, "android: onEvent FeedBack" }, Tap("FeedbackButtom"));
		Assert.Equal(new[] { Button }, Tap("BackButtom", 1));
		Assert.Equal("MenuPage", Page());
		Tap("HighButton", 1);
		// PlayButtom on the high page leads to the level select.
		Assert.Equal(new[] { Button }, Tap("PlayButtom", 1));
		Assert.Equal("LevelPage", Page());
	}

	[Fact]
	public void PageRoundTripsLeaveOnePage()
	{
		Boot();
		// After thirty round trips the stage must hold as many children as at the start, so no
		// page is left behind.
		int children = scene.Stage.numChildren;
		for (int i = 0; i < 10; i++)
			foreach (var (go, back) in new[] { ("HelpButton", "BackButtom"), ("HighButton", "BackButtom"), ("PlayButton", "BackButton") })
			{
				Tap(go, 1);
				Tap(back, 1);
			}
		Assert.Equal("MenuPage", Page());
		Assert.Equal(1, Pages());
		Assert.Equal(children, scene.Stage.numChildren);
		Assert.Empty(EngineHost.Errors);
	}
}
