/*
 * A level banner window that slides in from the right, stays for one second, then slides out and
 * tells MainPage it has closed. init builds the "LEVEL:" label from an ImageText font object and
 * sets the number display before opening the window.
 */
using UnityEngine;
using System;
using System.Collections;
using Welrotec.Core.Fonts;

public class LevelTip : WindowsBase {
	public Welrotec.Core.Display.DisplayObjectContainer levelTxt;
	public GameScoreScript levelNum;

	public LevelTip() {

	}

	public void init(int Num) {
		ImageText font = stage.GetInstantiateObject("Font") as ImageText;
		levelTxt.addChild(font, true);
		Hashtable props = new Hashtable();
		props.Add("offY", -14f);
		props.Add("fontWidth", 16f);
		props.Add("sortLayer", "GroundLayer");
		props.Add("sortId", 8);
		props.Add("align", ImageText.alignCenter);
		font.Init("font1", "LEVEL:", props);

		levelNum.init();
		levelNum.setNumber(Num);

		WinInAnimType = WindowsBase.AnimType.MoveFrom_RightToLeft;
		WinOutAnimType = WindowsBase.AnimType.MoveTo_RightToLeft;

		Init(0, null);
	}

	override protected void WindowsIn() {
		// The coroutine is started by name, so this string must match the method name
		// HideWindowHandle.
		StartCoroutine("HideWindowHandle");
	}

	private IEnumerator HideWindowHandle() {
		yield return new WaitForSeconds(1);

		HideWindow("test");
	}

	/// <summary>
	/// Runs once the window has closed and hands control back to MainPage.
	/// </summary>
	override protected void WindowsOut(string Type) {
		(root as MainPage).handleCloseLevelTip();
	}

	override public void Dispose() {
		base.Dispose();

		Destroy(gameObject);
	}
}
