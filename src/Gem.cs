/*
 * The gem in one board cell. It stores its grid column, row and type, and draws itself by cloning
 * Gems_link[type] as its child. init sets its position from its indices.
 */
using UnityEngine;
using System;

public class Gem : Welrotec.Core.Display.DisplayObjectContainer {
	public Welrotec.Core.Display.DisplayObject[] Gems_link;

	private int _indexX;
	private int _indexY;
	private int _type;
	private Welrotec.Core.Display.DisplayObject GemObject;
	[HideInInspector]
	public float startFallY;
	[HideInInspector]
	public float endFallY;

	public Gem() {

	}

	public int indexX {
		set {
			_indexX = value;
		}
		get {
			return _indexX;
		}
	}

	public int indexY {
		set {
			_indexY = value;
		}
		get {
			return _indexY;
		}
	}

	public int type {
		set {
			_type = value;
		}
		get {
			return _type;
		}
	}

	/// <summary>
	/// The old visual is disposed before the new clone is made, so repeated calls leave one child.
	/// type must be a valid index into Gems_link.
	/// </summary>
	public void setType(int _type) {
		type = _type;
		if (GemObject != null) {
			GemObject.Dispose();
			GemObject = null;
		}
		GemObject = Instantiate(Gems_link[type]) as Welrotec.Core.Display.DisplayObject;
		addChild(GemObject, true);
		GemObject.x = 0;
		GemObject.y = 0;
	}

	public void setRandomType() {
		// The int overload of Range excludes the upper bound, so this yields 0 to GEMS_TYPES-1.
		setType(UnityEngine.Random.Range(0, GameConfig.GEMS_TYPES));
	}

	public void init(int xx, int yy, int offsetY) {
		indexX = xx;
		indexY = yy;
		x = xx * GameConfig.BLOCKSIZE;
		// With offsetY 3 and BLOCKSIZE 40, row 1 starts at y = -80, two blocks above the top.
		y = (yy - offsetY) * GameConfig.BLOCKSIZE;
	}
}
