/*
 * The project's tweener in Flash coordinates: MoveTo tweens a display object's x / y to the given
 * values, MoveFrom sets them and tweens back. Keys: x, y, time, delay, easeType (EaseType names),
 * oncomplete, oncompletetarget, oncompleteparams (SendMessage on completion). Each call adds one
 * uTween component to the object, which runs each frame and removes itself when done.
 */
using System;
using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;

/// <summary>
/// Launch fills the fields right after AddComponent, before any Update; Update then waits out the
/// delay, captures the end points for MoveTo, and drives Apply until progress reaches 1.
/// </summary>
public class uTween : MonoBehaviour
{
	private DisplayObject target;
	private Hashtable args;
	private EasingFunction ease;
	private float time, delay, elapsed;
	private bool running, fromSet;
	private float fromX, fromY, toX, toY;

	/// <summary>
	/// Pairs are read as key, value; an odd trailing item is dropped, and a repeated key keeps its
	/// last value, e.g. Hash("x", 1, "x", 2) gives x = 2.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(DisplayObject target, Hashtable args)
	{
		Launch(target, args);
	}

	public static void MoveFrom(DisplayObject target, Hashtable args)
	{
		uTween tween = Launch(target, args);
		tween.fromSet = true;
		tween.toX = target.x;
		tween.toY = target.y;
		tween.fromX = Number(args, "x", target.x);
		tween.fromY = Number(args, "y", target.y);
		tween.Apply(0f);
	}

	private static uTween Launch(DisplayObject target, Hashtable args)
	{
		uTween tween = target.gameObject.AddComponent<uTween>();
		tween.target = target;
		tween.args = args;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		Welrotec.Core.Display.Sprite.EaseType type = Welrotec.Core.Display.Sprite.EaseType.linear;
		if (args["easeType"] != null)
		{
			// On an unknown name TryParse sets type to the enum's default value, replacing linear.
			Enum.TryParse(args["easeType"].ToString(), out type);
		}
		tween.ease = Welrotec.Core.Display.Sprite.EasingFor(type);
		return tween;
	}

	/// <summary>
	/// Missing or null keys give the fallback; anything else goes through Convert.ToSingle, so ints
	/// and numeric strings also work.
	/// </summary>
	private static float Number(Hashtable args, string key, float value)
	{
		return args[key] != null ? Convert.ToSingle(args[key]) : value;
	}

	private void Apply(float p)
	{
		if (args.ContainsKey("x"))
		{
			target.x = ease(fromX, toX, p);
		}
		if (args.ContainsKey("y"))
		{
			target.y = ease(fromY, toY, p);
		}
	}

	void Update()
	{
		if (target == null)
		{
			Destroy(this);
			return;
		}
		elapsed += Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay)
			{
				return;
			}
			running = true;
			// Carries the overshoot past the delay into the tween, e.g. delay 0.5 and elapsed
			// 0.533 start it at 0.033.
			elapsed -= delay;
			if (!fromSet)
			{
				// Start values are read when the delay ends, not at launch, so changes made during
				// the delay are kept.
				fromX = target.x;
				fromY = target.y;
				toX = Number(args, "x", fromX);
				toY = Number(args, "y", fromY);
			}
		}
		// Zero or negative time finishes in the first running frame; otherwise time 2 and elapsed
		// 0.5 give p = 0.25, capped at 1.
		float p = time <= 0 ? 1f : Mathf.Min(elapsed / time, 1f);
		Apply(p);
		if (p < 1f)
		{
			return;
		}
		Destroy(this);
		string method = args["oncomplete"] as string;
		if (method != null)
		{
			// Without oncompletetarget this object is used; a value that isn't a GameObject
			// becomes null and skips the callback.
			GameObject callbackTarget = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
			if (callbackTarget != null)
			{
				if (args.ContainsKey("oncompleteparams"))
				{
					callbackTarget.SendMessage(method, args["oncompleteparams"]);
				}
				else
				{
					callbackTarget.SendMessage(method);
				}
			}
		}
	}
}
