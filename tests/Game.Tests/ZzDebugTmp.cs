using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzDebugTmp
{
	readonly ITestOutputHelper o;
	public ZzDebugTmp(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Dbg()
	{
		var log = new System.Collections.Generic.List<string>();
		var scene = Scene.Build(Path.Combine(Path.GetTempPath(), "dbg" + Guid.NewGuid().ToString("N")), 1);
		EngineHost.Log = s => log.Add(s);
		scene.Wait(2);
		scene.Tap("PlayButton");
		scene.Wait(2);
		o.WriteLine("cur " + LevelConfig.current_level + " list " + GameConfig.levelList.Count);
		scene.TapAt(75, 180);
		for (int i = 0; i < 8; i++) { scene.Wait(0.5f); o.WriteLine(i + ": " + ScreenAdaptation.curPage?.GetType().Name + " " + (ScreenAdaptation.curPage as MainPage)?.State); }
		o.WriteLine(scene.Show());
		foreach (var l in log) o.WriteLine(l);
		foreach (var e in EngineHost.Errors) o.WriteLine(e.ToString());
	}
}
