/*
 * Checks display rules of the game code, each on components added to new GameObjects over an
 * engine host reset per test: Sprite easing curves, how DisplayObject keeps scale and tint, what a
 * container hands an added child, InteractiveRect round trips, ReflectionHolder choosing a hidden
 * method, and GameScoreScript digit layout. Score builds a ready score of Num digits, and Xs reads
 * back the x of its first children so the layout tests can compare positions.
 */
using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Xunit;

// Sprite easing, ReflectionHolder, GameScoreScript digit layout.
public class DisplayRulesTests
{
	/// <summary>
	/// xUnit creates a new instance of this class for each test, so EngineHost.Reset runs before
	/// every test.
	/// </summary>
	public DisplayRulesTests() { EngineHost.Reset(); }

	[Theory]
	[InlineData(Welrotec.Core.Display.Sprite.EaseType.linear)]
	[InlineData(Welrotec.Core.Display.Sprite.EaseType.easeInBack)]
	[InlineData(Welrotec.Core.Display.Sprite.EaseType.easeOutBack)]
	public void EasingRunsFromStartToEnd(Welrotec.Core.Display.Sprite.EaseType type)
	{
		var s = new GameObject().AddComponent<Welrotec.Core.Display.Sprite>();
		s.easetype = type;
		// Whatever the curve, t = 0 must give the start value 2 and t = 1 the end value 10.
		Assert.Equal(2f, s.ApplyEasing(2, 10, 0), 4);
		Assert.Equal(10f, s.ApplyEasing(2, 10, 1), 4);
	}

	[Fact]
	public void BackCurvesOvershoot()
	{
		var s = new GameObject().AddComponent<Welrotec.Core.Display.Sprite>();
		// With no easetype set, halfway between 0 and 1 must give 0.5, a linear result.
		Assert.Equal(0.5f, s.ApplyEasing(0, 1, 0.5f), 4);
		s.easetype = Welrotec.Core.Display.Sprite.EaseType.easeInBack;
		// Only the sign is checked: the in-back curve dips below the start early, and the out-back
		// curve below overshoots the end late.
		Assert.True(s.ApplyEasing(0, 1, 0.2f) < 0);
		s.easetype = Welrotec.Core.Display.Sprite.EaseType.easeOutBack;
		Assert.True(s.ApplyEasing(0, 1, 0.8f) > 1);
	}

	[Fact]
	public void ScaleAndTintStayWhenScaleXAndAlphaAreSetAfter()
	{
		var obj = new GameObject().AddComponent<SpriteRenderer>().gameObject.AddComponent<DisplayObject>();
		obj.scale = 2;
		obj.scaleX = 3;
		// Setting scaleX after scale must change only x, leaving scaleY at the earlier 2.
		Assert.Equal(2f, obj.scaleY);
		obj.color = new Color(1, 0, 0, 1);
		obj.alpha = 0.5f;
		// Alpha set after color must change only the alpha channel of the material colour: red
		// stays, alpha becomes 0.5.
		Assert.Equal(new Color(1, 0, 0, 0.5f), obj.renderer.material.color);
	}

	[Fact]
	public void AddedChildSeesItsParentAndTakesTheContainersMouseChildren()
	{
		var box = new GameObject().AddComponent<DisplayObjectContainer>();
		box.mouseChildren = false;
		var child = new GameObject().AddComponent<InteractiveObject>();
		DisplayObjectContainer seen = null;
		// The handler runs inside addChild, so it records the parent at that moment; the test
		// expects box to be set already.
		child.addEventListener(Welrotec.Core.Events.Event.ADDED_TO_STAGE, () => seen = child.parent);
		box.addChild(child);
		Assert.Same(box, seen);
		// The container's mouseChildren value, false, must reach the added child as its
		// mouseEnabled.
		Assert.False(child.mouseEnabled);
	}

	[Fact]
	public void InteractiveRectReadsBackWhatWasSet()
	{
		var obj = new GameObject().AddComponent<InteractiveObject>();
		obj.transform.position = new Vector3(2, 3, 0);
		obj.InteractiveRect = new Rect(0.1f, 0.2f, 1, 1);
		// Reading the rect and writing it back must not move it, although the object sits away
		// from the origin at (2, 3).
		obj.InteractiveRect = obj.InteractiveRect;
		Assert.Equal(new Rect(0.1f, 0.2f, 1, 1), obj.InteractiveRect);
	}

	class Page { public string called; public void OnShow(Hashtable p) { called = "base"; } }
	/// <summary>
	/// The new keyword hides Page.OnShow, so a call through a Page reference would run the base
	/// one; the test expects doReflection to reach the DerivedPage declaration.
	/// </summary>
	class DerivedPage : Page { public new void OnShow(Hashtable p) { called = "derived"; } }

	[Fact]
	public void ReflectionCallsTheMostDerivedDeclaration()
	{
		var page = new DerivedPage();
		ReflectionHolder.doReflection(null, page, null, "OnShow", (Hashtable)null);
		Assert.Equal("derived", page.called);
	}

	// A GameScoreScript of wei digits, each Num holding 10 digit objects.
	static GameScoreScript Score(int wei, string align)
	{
		var num = new GameObject("num").AddComponent<Num>();
		num.MainNum = new DisplayObject[10];
		for (int i = 0; i < 10; i++) num.MainNum[i] = new GameObject(i.ToString()).AddComponent<DisplayObject>();
		var score = new GameObject("score").AddComponent<GameScoreScript>();
		score.num = num;
		score.Name = "MainNum";
		score.wei = wei;
		score.align = align;
		score.init();
		return score;
	}

	static float[] Xs(GameScoreScript s, int n)
	{
		var xs = new float[n];
		for (int i = 0; i < n; i++) xs[i] = s.getChildAt(i).x;
		return xs;
	}

	[Fact]
	public void CentredDigitsSpreadAroundZero()
	{
		var s = Score(4, "center");
		s.setNumber(305);
		// 305 fills three of the four slots, 50 apart and centred on 0; child 0 sits rightmost at
		// 50, so children run right to left, and the unused fourth child is hidden.
		Assert.Equal(new[] { 50f, 0f, -50f }, Xs(s, 3));
		Assert.False(s.getChildAt(3).visible);
	}

	[Fact]
	public void RightAlignedDigitsGrowLeft()
	{
		var s = Score(4, "right");
		s.setNumber(1234);
		// With right alignment all four digits of 1234 lie left of 0: the first child at -25, each
		// next one 50 further left.
		Assert.Equal(new[] { -25f, -75f, -125f, -175f }, Xs(s, 4));
	}
}
