/*
 * Checks event dispatch, frame-driven timers and uTween tweens of the game code. Each test starts
 * from EngineHost.Reset, builds components on new GameObjects through Make and moves time with
 * EngineHost.Run or Step. Handlers A and B append their names to calls, and most tests compare
 * that list with the expected calls in order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;
using Xunit;
using Event = Welrotec.Core.Events.Event;

// EventDispatcher, Timer's one-loop type and uTween.
public class EventsTests
{
	/// <summary>
	/// A new instance per test means this list starts empty in each test.
	/// </summary>
	readonly List<string> calls = new List<string>();

	public EventsTests() { EngineHost.Reset(); }

	static T Make<T>() where T : Component { return new GameObject().AddComponent<T>(); }

	void A() { calls.Add("A"); }
	void B() { calls.Add("B"); }

	[Fact]
	public void DataHandlerGetsNameAndDataAndTwiceAddedHandlerRunsOnce()
	{
		var d = Make<EventDispatcher>();
		Event got = null;
		d.addEventListener("go", A);
		d.addEventListener("go", A);
		// The cast picks the overload whose handler receives the Event with its name and data.
		d.addEventListener("go", (DataEventHandlerFunction)(e => got = e));
		d.dispatch("go", 42);
		// A was added twice but appears once, so adding a handler already registered under a name
		// adds nothing.
		Assert.Equal(new[] { "A" }, calls);
		Assert.Equal("go", got.name);
		Assert.Equal(42, got.data);
	}

	[Fact]
	public void HandlerRemovedDuringDispatchStillRunsThatTimeOnly()
	{
		var d = Make<EventDispatcher>();
		// The first handler removes B while "go" is being dispatched, through a new delegate built
		// from B; B still runs in that dispatch, and the second dispatch, through dispatchEvent,
		// reaches only the first handler.
		d.addEventListener("go", () => { calls.Add("first"); d.removeEventListener("go", new EventHandlerFunction(B)); });
		d.addEventListener("go", B);
		d.dispatch("go");
		d.dispatchEvent("go");
		Assert.Equal(new[] { "first", "B", "first" }, calls);
	}

	[Fact]
	public void IntIdsAreTheirOwnKeys()
	{
		var d = Make<EventDispatcher>();
		d.addEventListener(7, A);
		// An int id is a key of its own: dispatching "7" reaches nothing, 7 calls A, and after
		// clearEvents 7 reaches nothing again.
		d.dispatch("7");
		d.dispatch(7);
		d.clearEvents();
		d.dispatch(7);
		Assert.Equal(new[] { "A" }, calls);
	}

	[Fact]
	public void EveryEnterFrameHandlerRuns()
	{
		var obj = Make<Welrotec.Core.Display.DisplayObject>();
		obj.addEventListener(Event.ENTER_FRAME, A);
		obj.addEventListener(Event.ENTER_FRAME, B);
		EngineHost.Run(0.1f);
		Assert.Contains("A", calls);
		// Both ENTER_FRAME handlers on one object must run within 0.1 s of frames, not only the
		// first one added.
		Assert.Contains("B", calls);
	}

	[Fact]
	public void TwoPressesWithinHalfASecondAreADoubleClick()
	{
		var obj = Make<Welrotec.Core.Display.InteractiveObject>();
		obj.addEventListener(MouseEvent.DOUBLE_CLICK, A);
		EngineHost.Run(1);
		obj.gameObject.SendMessage("OnMouseDown");
		// The second press comes 0.3 s after the first, inside the half-second window, and the
		// pair must give one DOUBLE_CLICK call.
		EngineHost.Run(0.3f);
		obj.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(new[] { "A" }, calls);
	}

	[Fact]
	public void ReverseClipShowsItsLastFrameFirst()
	{
		var clip = new GameObject().AddComponent<SpriteRenderer>().gameObject.AddComponent<Welrotec.Core.Display.MovieClip>();
		clip.init(1, 4, false, false, new Hashtable { { "reverse", true }, { "start", true }, { "speed", 0f } });
		int before = clip.currentFrame;
		// At most ten 0.1 s steps are taken, stopping at the first frame change, so the assertion
		// sees the first frame shown after the start frame.
		for (int i = 0; i < 10 && clip.currentFrame == before; i++) EngineHost.Step(0.1f);
		Assert.Equal(4, clip.currentFrame);	// the first frame shown
	}

	[Fact]
	public void SpliceFromAnIndexTakesTheRestAndInsertsThere()
	{
		var array = new Welrotec.Core.Utils.Array(new ArrayList { 1, 2, 3, 4 });
		// From index 1 a count of -1 takes the rest (2, 3, 4) and 9 is inserted there, leaving 1,
		// 9.
		Assert.Equal(new[] { 2, 3, 4 }, array.splice(1, -1, 9).Cast<int>());
		Assert.Equal(new[] { 1, 9 }, array.items.Cast<int>());
	}

	[Fact]
	public void OneLoopTimerReportsPercentThenCompletesOnce()
	{
		var timer = Make<Timer>();
		var percents = new List<float>();
		timer.init((int)TimerEvent.TYPE.ONELOOP_UPDATE, 0.5f, 10000, null);
		// Each TIMER event's data is a TimerEvent whose TimePara["Percent"] must lie within 0 to
		// 1.
		timer.addEventListener(TimerEvent.TIMER, (DataEventHandlerFunction)(e => percents.Add((float)(e.data as TimerEvent).TimePara["Percent"])));
		timer.addEventListener(TimerEvent.TIMER_COMPLETE, A);
		timer.start();
		EngineHost.Run(1f, 0.1f);
		Assert.NotEmpty(percents);
		Assert.All(percents, p => Assert.InRange(p, 0f, 1f));
		// Over 1 s of 0.1 s steps the percents must arrive and TIMER_COMPLETE must fire exactly
		// once.
		Assert.Equal(new[] { "A" }, calls);
	}

	[Fact]
	public void NewTimerLeavesOutThePausedTime()
	{
		// pause, unpause and reset are called on the type, not on the timer, so the test resets at
		// its start and again at its end.
		NewTimer.reset();
		var timer = Make<NewTimer>();
		timer.stage = Make<Welrotec.Core.Display.Stage>();
		timer.init(1000);
		timer.addEventListener(NewTimer.TIMER, A);
		timer.start();
		EngineHost.Run(0.5f, 0.01f);
		NewTimer.pause();
		EngineHost.Run(3.2f, 0.01f);
		NewTimer.unpause();
		EngineHost.Run(0.4f, 0.01f);	// 0.9 s of play
		Assert.Empty(calls);
		// 0.2 s more brings play to 1.1 s, past the 1000 given to init, so TIMER must fire once
		// now; the empty list at 0.9 s shows the paused 3.2 s were left out.
		EngineHost.Run(0.2f, 0.01f);
		Assert.Equal(new[] { "A" }, calls);
		NewTimer.reset();
	}

	class Receiver : MonoBehaviour
	{
		public string got;
		/// <summary>
		/// Done is private; SendMessage finds it by name and passes the oncompleteparams value
		/// "ok".
		/// </summary>
		void Done(string s) { got = s; }
	}

	[Fact]
	public void MoveToReachesTheValueAndSendsOnComplete()
	{
		var obj = Make<Welrotec.Core.Display.DisplayObject>();
		var rec = obj.gameObject.AddComponent<Receiver>();
		uTween.MoveTo(obj, uTween.Hash("x", 100, "time", 0.5, "delay", 0.2f, "easeType", "easeOutBack",
			"oncomplete", "Done", "oncompleteparams", "ok", "oncompletetarget", obj.gameObject));
		EngineHost.Run(0.2f, 0.1f);
		// During the 0.2 s delay x must still be at its start, 0.
		Assert.Equal(0f, obj.x);
		EngineHost.Run(1f, 0.1f);
		// One more second covers the 0.5 s tween, so x must end at 100 despite easeOutBack's
		// overshoot on the way, within three decimal places.
		Assert.Equal(100f, obj.x, 3);
		Assert.Equal("ok", rec.got);
	}

	[Fact]
	public void MoveFromStartsAtTheValueAndReturns()
	{
		var obj = Make<Welrotec.Core.Display.DisplayObject>();
		obj.y = 30;
		uTween.MoveFrom(obj, uTween.Hash("y", -800f, "time", 0.4f));
		// MoveFrom must place y at -800 at once, before any frame runs, and then tween back to the
		// earlier 30.
		Assert.Equal(-800f, obj.y);
		EngineHost.Run(1f, 0.1f);
		Assert.Equal(30f, obj.y, 3);
	}
}
