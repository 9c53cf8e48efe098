// Stand-in for the iTween plug-in (written from the game's calls): tweens run as a component on the target, one per call.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	[NonSerialized] string kind, ease;
	[NonSerialized] Hashtable args;
	[NonSerialized] float time, delay, elapsed, alpha;
	[NonSerialized] bool running, finished, fromSet;
	[NonSerialized] Vector3 from, to, amount;
	[NonSerialized] Vector3[] path;
	[NonSerialized] List<Material> fadeMaterials;
	[NonSerialized] List<float> fadeFrom;
	/// <summary>
	/// The fixed seed makes shake offsets follow the same sequence in every run of the program,
	/// unlike iTween, which takes its offsets from UnityEngine.Random.
	/// </summary>
	static readonly System.Random shakeRandom = new System.Random(0);

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// "x"/"y" in world units (a missing axis keeps its value), or "path" (Vector3[]) with "speed".
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	// Sets the given scale at once and tweens back to the current one.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		var t = Launch(target, args, "scale");
		if (t == null) return;
		t.to = target.transform.localScale;
		t.from = (Vector3)args["scale"];
		t.fromSet = true;
		target.transform.localScale = t.from;
	}
	// Alpha of the renderers' materials on the object and its children (if none, only the time passes).
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade"); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, "shakescale"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shakeposition"); }

	// A running tween of the same kind with the same arguments keeps running (the new one is dropped);
	// with other arguments it is stopped and the new one takes over.
	static iTween Launch(GameObject target, Hashtable args, string kind)
	{
		foreach (var c in target.components.ToArray())
		{
			if (!(c is iTween other) || other.finished || other.kind != kind) continue;
			if (Same(other.args, args)) return null;
			other.finished = true;
			Destroy(other);
		}
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = Number(args, "time", 1f);
		t.delay = Number(args, "delay", 0f);
		// Only easeInBack and easeOutBack are curved in Ease; any other name, and a missing
		// easeType, run linear here, while iTween knows many more curves and defaults to
		// easeOutExpo.
		t.ease = args["easeType"] as string ?? "linear";
		t.path = args["path"] as Vector3[];
		if (t.path != null && args.ContainsKey("speed")) t.time = PathLength(t.path) / Number(args, "speed", 1f);
		return t;
	}
	static float Number(Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }
	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a) if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	void Update()
	{
		if (finished) return;
		elapsed += Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay) return;
			running = true;
			elapsed -= delay;
			Begin();
		}
		float p = time <= 0 ? 1f : Math.Min(elapsed / time, 1f);
		Apply(p);
		if (p < 1f) return;
		finished = true;
		Callback("oncomplete");
		Destroy(this);
	}

	void Begin()
	{
		Transform tr = transform;
		switch (kind)
		{
			case "move":
				from = to = tr.position;
				if (args.ContainsKey("x")) to.x = Number(args, "x", 0);
				if (args.ContainsKey("y")) to.y = Number(args, "y", 0);
				break;
			case "scale":
				if (!fromSet) { from = tr.localScale; to = (Vector3)args["scale"]; }
				break;
			case "fade":
				alpha = Number(args, "alpha", 0);
				fadeMaterials = new List<Material>();
				fadeFrom = new List<float>();
				CollectMaterials(tr);
				break;
			case "shakescale":
				from = tr.localScale;
				amount = (Vector3)args["amount"];
				break;
			case "shakeposition":
				from = tr.position;
				amount = (Vector3)args["amount"];
				break;
		}
		Callback("onstart");
	}
	void CollectMaterials(Transform tr)
	{
		var r = tr.gameObject.renderer;
		if (r != null)
			foreach (var m in r.materials) { fadeMaterials.Add(m); fadeFrom.Add(GetAlpha(m)); }
		foreach (Transform child in tr) CollectMaterials(child);
	}
	static float GetAlpha(Material m) { return m.HasProperty("_TintColor") ? m.GetColor("_TintColor").a : m.color.a; }
	static void SetAlpha(Material m, float a)
	{
		string key = m.HasProperty("_TintColor") ? "_TintColor" : "_Color";
		Color c = m.GetColor(key);
		c.a = a;
		m.SetColor(key, c);
	}

	void Apply(float p)
	{
		float e = Ease(ease, p);
		Transform tr = transform;
		switch (kind)
		{
			// A path is followed along straight lines between its points, whereas iTween draws a
			// curve through them.
			case "move": tr.position = path != null ? PointOnPath(path, e) : from + (to - from) * e; break;
			case "scale": tr.localScale = from + (to - from) * e; break;
			case "fade":
				for (int i = 0; i < fadeMaterials.Count; i++) SetAlpha(fadeMaterials[i], fadeFrom[i] + (alpha - fadeFrom[i]) * e);
				break;
			case "shakescale": tr.localScale = p >= 1f ? from : from + Shake(1f - p); break;
			case "shakeposition": tr.position = p >= 1f ? from : from + Shake(1f - p); break;
		}
	}
	Vector3 Shake(float decay)
	{
		float R(float a) { return (float)(shakeRandom.NextDouble() * 2 - 1) * a * decay; }
		return new Vector3(R(amount.x), R(amount.y), R(amount.z));
	}

	static float Ease(string type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case "easeInBack": return t * t * ((s + 1) * t - s);
			case "easeOutBack": t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t;
		}
	}

	static float PathLength(Vector3[] path)
	{
		float len = 0;
		for (int i = 1; i < path.Length; i++) len += (path[i] - path[i - 1]).magnitude;
		return len;
	}
	// Straight segments between the path points, by distance travelled.
	static Vector3 PointOnPath(Vector3[] path, float e)
	{
		float d = Math.Max(0f, Math.Min(e, 1f)) * PathLength(path);
		for (int i = 1; i < path.Length; i++)
		{
			float seg = (path[i] - path[i - 1]).magnitude;
			if (d <= seg && seg > 0) return path[i - 1] + (path[i] - path[i - 1]) * (d / seg);
			d -= seg;
		}
		return path[path.Length - 1];
	}

	// Callbacks go by SendMessage to the "...target" object (default: the tweened one), with "...params" if given.
	void Callback(string prefix)
	{
		var method = args[prefix] as string;
		if (method == null) return;
		var target = args.ContainsKey(prefix + "target") ? args[prefix + "target"] as GameObject : gameObject;
		if (target == null) return;
		if (args.ContainsKey(prefix + "params")) target.SendMessage(method, args[prefix + "params"]);
		else target.SendMessage(method);
	}
}
