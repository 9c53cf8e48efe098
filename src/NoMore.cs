/*
 * A window with empty in and out hooks. init opens it, and Dispose also destroys its GameObject.
 */
using UnityEngine;
using System;

public class NoMore : WindowsBase {

	public NoMore() {

	}

	public void init() {
		Init(0, null);
	}

	override protected void WindowsOut(string Type) {

	}

	override protected void WindowsIn() {

	}

	override public void Dispose() {
		base.Dispose();

		Destroy(gameObject);
	}
}
