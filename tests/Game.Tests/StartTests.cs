// The start program's scene boots the game to its menu.
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootShowsTheMenuPage()
	{
		var scene = Scene.Build(Directory.CreateTempSubdirectory().FullName);
		scene.Wait(2);
		string screen = scene.Show();
		Assert.StartsWith("page MenuPage", screen);
		foreach (string text in new[] { "Play Game", "More Game", "Help", "HighScore" })
			Assert.Contains("text \"" + text + "\"", screen);
		Assert.Empty(EngineHost.Errors);
	}
}
