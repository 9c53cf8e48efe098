/*
 * The background of a board cell. It swaps between two cloned visuals and passes mouse presses,
 * with its grid indices, to the root MainPage. init must run first: it stores the indices, shows
 * the unfinished visual and registers both handlers.
 */
using UnityEngine;
using Welrotec.Core.Events;

public class GemBackground : Welrotec.Core.Display.DisplayObjectContainer {
	private bool _finished;

	public Welrotec.Core.Display.DisplayObject[] backs_link;
	private Welrotec.Core.Display.DisplayObject backObject;
	private int _indexX;
	private int _indexY;

	public GemBackground() {

	}

	/// <summary>
	/// Every assignment, even of the same value, disposes the current visual and clones a new one.
	/// It uses backs_link[0] for false and backs_link[1] for true, so backs_link needs at least two
	/// entries.
	/// </summary>
	public bool finished {
		set {
			_finished = value;
			if (backObject != null) {
				backObject.Dispose();
				backObject = null;
			}
			if (!_finished) {
				backObject = Instantiate(backs_link[0]) as Welrotec.Core.Display.DisplayObject;
			} else {
				backObject = Instantiate(backs_link[1]) as Welrotec.Core.Display.DisplayObject;
			}
			addChild(backObject, true);
			backObject.x = 0;
			backObject.y = 0;
		}
		get {
			return _finished;
		}
	}

	public void init(int xx, int yy) {
		_indexX = xx;
		_indexY = yy;

		finished = false;

		addEventListener(MouseEvent.MOUSE_DOWN, MouseDownHandle);
		addEventListener(MouseEvent.MOUSE_UP, MouseUpHandle);
	}

	/// <summary>
	/// Both handlers cast root to MainPage, so they only work when this object sits under a
	/// MainPage.
	/// </summary>
	public void MouseDownHandle() {
		(root as MainPage).mouseDownHandle(_indexX, _indexY);
	}

	public void MouseUpHandle() {
		(root as MainPage).mouseUpHandle(_indexX, _indexY);
	}

	public void setFinished() {
		finished = true;
	}
}
