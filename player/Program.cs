// Start program: the part of a Unity player this game needs, and no more. It sets the
// screen (480 x 800) and the paths, builds the stand-in scene (camera with ScreenAdaptation; the stage with
// GameStage, SoundManage and MusicManage; the prefabs, their scene fields filled with blank placeholders) and lets
// GameStage.Start run in the engine stand-in's frame loop. Engine scenes are not written as files; art is blank.
//
//   dotnet run --project player -- [--data DIR] [--seed N] [--assets URL] [--pref KEY=VALUE]...
//     --data DIR     saved prefs and downloaded copies (default: <local application data>/gem-player)
//     --seed N       the engine's Random seed (default: the clock)
//     --assets URL   the text and image host (Constant.TxtServiceHost / ImageServiceHost)
//     --pref K=V     a saved pref written before the start: a whole number is saved as an int, anything else as a
//                    string; "s:" before the value keeps a number a string (--pref tujian_appId=s:123)
//   Commands on stdin, one a line, until `quit` or the end of input:
//     wait S                    frames for S seconds of game time (steps of 1/30 s)
//     tap NAME                  press and release the object in public field NAME of the current page or of an open
//                               window (or the clickable `show` lists under that name)
//     tap X Y                   press and release at Flash point (X, Y) (480 x 800, y down) through the engine's raycast
//     drag X1 Y1 X2 Y2          press at one Flash point, move to the other, release there
//     send OBJECT METHOD [ARG]  the message a phone sends to a game object (send AndroidManager CallBackNetState 1)
//     show                      the screen as text (Scene.Show)
//   What the game prints, sounds, phone calls and opened addresses go to stdout (EngineHost.Log).
// Tests boot the same way: var scene = Scene.Build(dir); scene.Wait(2); string screen = scene.Show();
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Window;
using Welrotec.Core.Display.Anim;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "gem-player");
		string assets = null;
		int seed = Environment.TickCount;
		var prefs = new List<string>();
		for (int i = 0; i < args.Length; i += 2)
		{
			string value = i + 1 < args.Length ? args[i + 1] : null;
			switch (value == null ? null : args[i])
			{
				case "--data": data = value; break;
				case "--seed": seed = int.Parse(value); break;
				case "--assets": assets = value; break;
				case "--pref": prefs.Add(value); break;
				default:
					Console.Error.WriteLine("usage: player [--data DIR] [--seed N] [--assets URL] [--pref KEY=VALUE]...");
					Environment.Exit(2);
					break;
			}
		}
		var scene = Scene.Build(data, seed, assets, prefs);
		string line;
		while ((line = Console.ReadLine()) != null && scene.Command(line)) { }
	}
}

/// <summary>The stand-in scene and the typed commands on it (the start program's and the tests' way in).</summary>
public class Scene
{
	public const float Dt = 1f / 30;
	const BindingFlags PublicInstance = BindingFlags.Instance | BindingFlags.Public;
	const BindingFlags NonPublicInstance = BindingFlags.Instance | BindingFlags.NonPublic;
	static readonly string TxtHost = Constant.TxtServiceHost, ImageHost = Constant.ImageServiceHost;
	// Fields the code Instantiates from: separate prefab assets (shared), not parts of their owner's tree.
	static readonly string[] LinkFields = { "fontList", "font2List", "MainNum", "HighNum", "num", "title", "message" };
	readonly Dictionary<(Type, string), Object> links = new Dictionary<(Type, string), Object>();

	public GameStage Stage { get; private set; }

	/// <summary>Resets the engine and the game's statics, sets screen, paths, seed, hosts and prefs, and builds the
	/// scene; GameStage.Start runs in the first frame (Wait, Step).</summary>
	public static Scene Build(string dataDir, int? seed = null, string assets = null, IEnumerable<string> prefs = null)
	{
		EngineHost.Reset();
		ResetGameStatics();
		Screen.SetResolution(480, 800, false);
		Application.dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');	// holds Resources/ (src/Resources, copied)
		Application.persistentDataPath = Path.GetFullPath(dataDir);
		if (seed != null) Random.seed = seed.Value;
		Constant.TxtServiceHost = assets == null ? TxtHost : assets.TrimEnd('/') + "/";
		Constant.ImageServiceHost = assets == null ? ImageHost : assets.TrimEnd('/') + "/";
		foreach (string pref in prefs ?? new string[0])
		{
			string key = pref.Substring(0, pref.IndexOf('=')), value = pref.Substring(key.Length + 1);
			if (value.StartsWith("s:")) PlayerPrefs.SetString(key, value.Substring(2));
			else if (int.TryParse(value, out int n)) PlayerPrefs.SetInt(key, n);
			else PlayerPrefs.SetString(key, value);
		}
		var scene = new Scene();
		scene.BuildObjects();
		return scene;
	}

	// What a new process would start with: the statics the game changes while it runs.
	static void ResetGameStatics()
	{
		typeof(GameData).GetField("single", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		LevelConfig.total_level = LevelConfig.mapLength = 0;
		LevelConfig.curentPageMaxIndex = LevelConfig.map_num = 1;
		LevelConfig.min_level = 20;
		LevelConfig.unlock_level = LevelConfig.before_level = LevelConfig.current_level = -1;
		LevelConfig.map = null;
		GameConfig.levelList = new ArrayList();
		GameConfig.GEMCHANGE = false;
		GameConfig.GEMNUM = 0;
		WindowsBase._win_ids = new ArrayList(Enumerable.Range(0, 20).ToArray());
		WindowsBase._winpool = new ArrayList();
		ScreenAdaptation.curPage = null;
		ScreenAdaptation.canDraw = false;
		ScreenAdaptation.clip_flash_height = ScreenAdaptation.clip_unity_height = 0;
		ScreenAdaptation.clip_flash_width = ScreenAdaptation.clip_unity_width = 0;
		DisplayObject.OBJECT_ID = 0;
	}

	void BuildObjects()
	{
		var camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		// Half the 800 px design height in units: on a 480 x 800 screen ScreenAdaptation sets only the aspect.
		camera.AddComponent<Camera>().orthographicSize = 4;
		camera.AddComponent<ScreenAdaptation>();

		var sound = Audio<SoundManage>();
		var music = Audio<MusicManage>();
		Stage = new GameObject("Stage").AddComponent<GameStage>();
		Stage.SoundObject = sound;
		Stage.MusicObject = music;
		// Page-id order: MENU 1, LEVEL 2, HELP 3, HIGH 4, GAME 5, LOCK 6.
		Stage.PagePrefabs = new PageInterface[] { Prefab<MenuPage>(), Prefab<LevelPage>(), Prefab<HelpPage>(),
			Prefab<HighPage>(), Prefab<MainPage>(), Prefab<LockPage>() };
		// Every name GetInstantiateObject is asked for.
		Stage.Prefabs = new DisplayObject[] { Prefab<ImageText>("Font"), Prefab<Popup>("PopAd"), Prefab<Tip>("Tip") };
		Stage.FlowAdsPrefab = Prefab<FlowAds>();
		Stage.UpdateViewPrefab = Prefab<UpdateView>();
		Stage.AdPrefab = Prefab<AdS>();
	}

	T Audio<T>() where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.AddComponent<AudioSource>();
		var c = go.AddComponent<T>();
		Fill(c);
		return c;
	}

	T Prefab<T>(string name = null) where T : Component
	{
		return (T)Make(typeof(T), name ?? typeof(T).Name, null);
	}

	// A blank placeholder of the type: a GameObject, or one with that component (and its own scene fields filled).
	// Without a parent it is a prefab asset.
	Object Make(Type type, string name, Transform parent)
	{
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		// Blank art; the code sorts glyphs, digits and images through their renderers.
		if (type == typeof(GameObject) || type == typeof(DisplayObject) || type == typeof(AnimScale)) go.AddComponent<SpriteRenderer>();
		Object made = go;
		if (type != typeof(GameObject))
		{
			var c = go.AddComponent(type);
			made = c;
			Fill(c);
			Tune(c);
		}
		if (parent == null) EngineHost.MarkPrefab(go);
		return made;
	}

	// Fills the public scene fields (engine objects, display objects, arrays of them, inherited ones too) that are empty.
	void Fill(Component owner)
	{
		foreach (var f in owner.GetType().GetFields(PublicInstance))
		{
			Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
			if (!typeof(Object).IsAssignableFrom(e) || f.IsDefined(typeof(HideInInspector)) || f.GetValue(owner) != null) continue;
			if (owner is GameScoreScript && f.Name == "Effect_Link") e = t = typeof(ChangeTweenNum);	// TweenToNumber with addNum
			bool link = LinkFields.Contains(f.Name) && !(owner is HighPage) || f.Name.ToLower().Contains("link");	// HighPage.HighNum: its own number
			if (!t.IsArray) { f.SetValue(owner, Part(t, f.Name, owner, link)); continue; }
			var array = Array.CreateInstance(e, Size(owner, f.Name));
			for (int i = 0; i < array.Length; i++) array.SetValue(Part(e, ElementName(owner, f.Name, i), owner, link), i);
			f.SetValue(owner, array);
		}
	}

	Object Part(Type type, string name, Component owner, bool link)
	{
		if (!link) return Make(type, name, owner.transform);
		if (!links.TryGetValue((type, name), out var made)) links[(type, name)] = made = Make(type, name, null);
		return made;
	}

	// Array sizes as their users index them.
	static int Size(Component owner, string field)
	{
		switch (field)
		{
			case "fontList": case "font2List": return FontMode(owner).Length;	// one glyph per fontMode character
			case "MainNum": case "HighNum": return 10;							// digits 0-9 (Num)
			case "Gems_link": return GameConfig.GEMS_TYPES;					// a look per gem kind (Gem.setType)
			case "backs_link": return 2;										// cell unfinished / finished (GemBackground)
			case "Objects": return 2;											// frames 0 and 1 (MultipleView.init)
			case "message": return 2;											// wintopMess title_id 0, 1
			case "title": return owner is wincenterbutton ? 4 : 3;				// title_id wintop 0, 2; wincenterbutton 0, 1, 3; winButtomButton 2
			case "tips_link": return 1;										// SmallTip
		}
		throw new InvalidOperationException("no array size for " + owner.GetType().Name + "." + field);
	}

	static string ElementName(Component owner, string field, int i)
	{
		if (field == "fontList" || field == "font2List") return FontMode(owner)[i].ToString();
		if (field == "MainNum" || field == "HighNum") return i.ToString();
		return field + i;
	}

	static string FontMode(Component owner)
	{
		return (string)typeof(ImageText).GetField("fontMode", NonPublicInstance).GetValue(owner);
	}

	// The few values the code needs that are not objects.
	static void Tune(Component c)
	{
		if (c is ImageText text)
		{
			text.widthList = new float[FontMode(c).Length];	// 0: the default width (ImageText.GetFontWidth)
			text.width2List = new float[FontMode(c).Length];
		}
		if (c is GameScoreScript score)
		{
			score.Name = "MainNum";
			score.wei = 6;
		}
		if (c is LevelSelectThume tile)	// shown by the code only when locked / with stars
		{
			tile.slock.SetActive(false);
			foreach (var star in new[] { tile.star1, tile.star2, tile.star3 }) star.gameObject.SetActive(false);
		}
		// Colliders (1 unit = 100 Flash px) on what is clicked; GemBackground gets its own from MainPage, Popup's is
		// sized by Popup.Init.
		if (c is TweenButton) Box(c, 0.7f, 0.7f);
		else if (c is SimpleButton) Box(c, 1.6f, 0.6f);
		else if (c is LevelSelectThume) Box(c, 0.9f, 0.9f);
		else if (c is Popup) Box(c, 0, 0);
	}

	static void Box(Component c, float w, float h)
	{
		c.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
	}

	// ---- commands ----

	/// <summary>Runs one command line; false at `quit`.</summary>
	public bool Command(string line)
	{
		string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		switch (a[0])
		{
			case "quit": return false;
			case "wait" when a.Length == 2: Wait(ParseFloat(a[1])); break;
			case "tap" when a.Length == 2: Tap(a[1]); break;
			case "tap" when a.Length == 3: TapAt(ParseFloat(a[1]), ParseFloat(a[2])); break;
			case "drag" when a.Length == 5: Drag(ParseFloat(a[1]), ParseFloat(a[2]), ParseFloat(a[3]), ParseFloat(a[4])); break;
			case "send" when a.Length >= 3: Send(a[1], a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null); break;
			case "show": Console.Write(Show()); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
		return true;
	}

	static float ParseFloat(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	public void Wait(float seconds) { EngineHost.Run(seconds, Dt); }

	/// <summary>Press and release on the object in the public field NAME of the current page or an open window (or
	/// the clickable listed under that name), straight to its scripts; false when there is none to press.</summary>
	public bool Tap(string name)
	{
		GameObject target = null;
		foreach (Component holder in new Component[] { ScreenAdaptation.curPage }.Concat(Windows()))
		{
			var f = holder == null ? null : holder.GetType().GetField(name, PublicInstance);
			if (f != null && (target = GameObjectOf(f.GetValue(holder))) != null) break;
		}
		target = target ?? Clickables().FirstOrDefault(g => Label(g, Labels()) == name);
		if (target == null || !target.activeInHierarchy || target.collider2D == null || !target.collider2D.enabled)
		{
			Console.WriteLine("nothing to tap: " + name);
			return false;
		}
		// A window (a Popup's screen-wide collider) over the object takes the touch, as it would on the phone.
		var cover = Physics2D.Raycast(target.collider2D.bounds.center, Vector2.zero).collider?.GetComponent<WindowsBase>();
		if (cover != null && !Under(target.transform, cover.transform))
		{
			Console.WriteLine("tap " + name + ": under " + cover.GetType().Name);
			return false;
		}
		Vector2 p = ToScreen(target.collider2D.bounds.center);
		EngineHost.MouseMove(p.x, p.y);
		target.SendMessage("OnMouseDown");
		EngineHost.Step(Dt);
		if (target.activeInHierarchy) target.SendMessage("OnMouseUp");
		EngineHost.Step(Dt);
		return true;
	}

	static bool Under(Transform t, Transform root)
	{
		for (; t != null; t = t.parent) if (t == root) return true;
		return false;
	}

	public void TapAt(float x, float y) { Drag(x, y, x, y); }

	public void Drag(float x1, float y1, float x2, float y2)
	{
		Vector2 a = ToScreen(FlashToWorld(x1, y1)), b = ToScreen(FlashToWorld(x2, y2));
		EngineHost.MouseDown(a.x, a.y);
		EngineHost.Step(Dt);
		if (a != b)
		{
			EngineHost.MouseMove(b.x, b.y);
			EngineHost.Step(Dt);
		}
		EngineHost.MouseUp(b.x, b.y);
		EngineHost.Step(Dt);
	}

	/// <summary>SendMessage(METHOD[, ARG]) to the scene object named OBJECT; false when there is none.</summary>
	public bool Send(string objectName, string method, string arg = null)
	{
		var go = EngineHost.SceneObjects.LastOrDefault(g => g.name == objectName);
		if (go == null) { Console.WriteLine("no object named " + objectName); return false; }
		if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
		return true;
	}

	static Vector3 FlashToWorld(float x, float y) { return CoordinateSystem.FlashVecToUnity(new Vector3(x, y, 0)) / 100f; }

	static Vector2 ToScreen(Vector3 world)
	{
		var cam = Camera.main;
		Vector3 c = cam.transform.position;
		float h = cam.orthographicSize * 2, w = h * cam.aspect;
		return new Vector2(((world.x - c.x) / w + 0.5f) * Screen.width, ((world.y - c.y) / h + 0.5f) * Screen.height);
	}

	static string At(Vector3 world)
	{
		return "(" + (MathF.Round(CoordinateSystem.UnityXToFlashX(world)) + 0f) + "," + (MathF.Round(CoordinateSystem.UnityYToFlashY(world)) + 0f) + ")";
	}

	// ---- show ----

	/// <summary>The screen as text, a line each:
	///   page CLASS | shown FIELD... | hidden FIELD... (the page's public scene fields, active or not)
	///   text "TEXT" (X,Y) [FIELD] | number N (X,Y) [FIELD] (but a tile's) | timer PERCENT (GameTimer's bar)
	///   tile LEVEL (X,Y) stars S score N | tile LEVEL (X,Y) locked | icon (X,Y) | lock (X,Y) (level select)
	///   window CLASS (X,Y): PART... | board COLSxROWS then a row a line (gem kind, * = finished cell, . = no gem)
	///   click NAME (X,Y)... (active colliders, Flash points of their centres)</summary>
	public string Show()
	{
		var sb = new StringBuilder();
		var all = new HashSet<GameObject>(EngineHost.SceneObjects);
		var scene = new HashSet<GameObject>(all.Where(g => g.activeInHierarchy));
		var labels = Labels();
		PageInterface page = ScreenAdaptation.curPage;
		sb.AppendLine("page " + (page == null ? "none" : page.GetType().Name));
		if (page != null)
		{
			var parts = page.GetType().GetFields(PublicInstance).Select(f => (f.Name, g: GameObjectOf(f.GetValue(page))))
				.Where(p => p.g != null && all.Contains(p.g)).ToList();
			foreach (var group in parts.GroupBy(p => scene.Contains(p.g)).OrderBy(g => !g.Key))
				sb.AppendLine((group.Key ? "shown " : "hidden ") + string.Join(" ", group.Select(p => p.Name)));
		}
		foreach (var text in Visible<ImageText>(scene))
			sb.AppendLine("text \"" + Text(text) + "\" " + At(text.transform.position) + Suffix(text.transform.parent, labels));
		foreach (var number in Visible<GameScoreScript>(scene).Where(n => n.transform.parent?.GetComponent<LevelSelectThume>() == null))
			sb.AppendLine("number " + Number(number) + " " + At(number.transform.position) + Suffix(number.transform, labels));
		foreach (var timer in Visible<GameTimer>(scene))
			sb.AppendLine("timer " + MathF.Round(timer.timebar.mask.size2.x / 414f * 100) + "%");
		foreach (var tile in Visible<LevelSelectThume>(scene))
			sb.AppendLine("tile " + tile.levelId + " " + At(tile.transform.position) + (tile.slock.activeSelf ? " locked" : " stars "
				+ new[] { tile.star1, tile.star2, tile.star3 }.Count(s => scene.Contains(s.gameObject) && scene.Contains(s.Objects[1]))
				+ " score " + (scene.Contains(tile.ScoreNum.gameObject) ? Number(tile.ScoreNum) : "0")));
		foreach (var icon in Visible<LevelIcon>(scene)) sb.AppendLine("icon " + At(icon.transform.position));
		foreach (var sign in Visible<LevelLock>(scene)) sb.AppendLine("lock " + At(sign.transform.position));
		foreach (var window in Windows())
			sb.AppendLine("window " + window.GetType().Name + " " + At(window.transform.position) + ":" + string.Concat(Children(window)
				.Select(c => " " + (labels.ContainsKey(c.gameObject) ? labels[c.gameObject] : c.GetType().Name
					+ (c.GetType().GetField("ButtonName", NonPublicInstance)?.GetValue(c) is string b ? " " + b : "")))));
		if (page is MainPage game && game.Backs != null)
		{
			int cols = game.Backs.GetLength(0), rows = game.Backs.GetLength(1);
			sb.AppendLine("board " + cols + "x" + rows);
			for (int y = 0; y < rows; y++)
				sb.AppendLine(" " + string.Concat(Enumerable.Range(0, cols).Select(x => " " + (game.Gems[x, y] == null ? "." : game.Gems[x, y].type.ToString())
					+ (game.Backs[x, y].finished ? "*" : " "))).TrimEnd());
		}
		foreach (var group in Clickables().GroupBy(g => Label(g, labels)))
			sb.AppendLine("click " + group.Key + " " + string.Join(" ", group.Select(g => At(g.collider2D.bounds.center))));
		return sb.ToString();
	}

	static IEnumerable<T> Visible<T>(HashSet<GameObject> scene) where T : Component
	{
		return scene.Select(g => g.GetComponent<T>()).Where(c => c != null)
			.OrderBy(c => -c.transform.position.y).ThenBy(c => c.transform.position.x);
	}

	// Open windows: WindowsBase-derived objects in the scene.
	static IEnumerable<WindowsBase> Windows()
	{
		return EngineHost.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<WindowsBase>()).Where(w => w != null);
	}

	static IEnumerable<GameObject> Clickables()
	{
		return EngineHost.SceneObjects.Where(g => g.activeInHierarchy && g.collider2D != null && g.collider2D.enabled);
	}

	static IEnumerable<Component> Children(Component c)
	{
		foreach (Transform t in c.transform)
		{
			var d = t.GetComponent<DisplayObject>();
			if (d != null && t.gameObject.activeInHierarchy) yield return d;
		}
	}

	// The text an ImageText lays out from its glyph objects (named after their characters): rows top-down.
	static string Text(ImageText text)
	{
		var glyphs = text.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf);
		return string.Concat(glyphs.GroupBy(t => MathF.Round(t.localPosition.y * 100)).OrderByDescending(r => r.Key)
			.SelectMany(r => r.OrderBy(t => t.localPosition.x)).Select(t => t.name.Replace("(Clone)", "")));
	}

	// The digits a GameScoreScript shows: its visible Num sprites, left to right.
	static string Number(GameScoreScript number)
	{
		var digits = number.transform.Cast<Transform>().Select(t => t.GetComponent<Num>())
			.Where(n => n != null && n.gameObject.activeSelf).OrderBy(n => n.transform.localPosition.x);
		return string.Concat(digits.Select(n => typeof(Num).GetField("currentNum", NonPublicInstance).GetValue(n)));
	}

	// Names for scene objects: the public field holding them (a window button by its ButtonName).
	static Dictionary<GameObject, string> Labels()
	{
		var labels = new Dictionary<GameObject, string>();
		var holders = new List<MonoBehaviour> { ScreenAdaptation.curPage };
		holders.AddRange(EngineHost.SceneObjects.Select(g => g.GetComponent<MonoBehaviour>()));
		foreach (var h in holders.Where(h => h != null))
			foreach (var f in h.GetType().GetFields(PublicInstance))
			{
				var g = f.IsDefined(typeof(HideInInspector)) ? null : GameObjectOf(f.GetValue(h));
				if (g != null && !labels.ContainsKey(g))
					labels[g] = h.GetType().GetField("ButtonName", NonPublicInstance)?.GetValue(h) as string ?? f.Name;
			}
		return labels;
	}

	static string Label(GameObject g, Dictionary<GameObject, string> labels)
	{
		return labels.TryGetValue(g, out var name) ? name : g.GetComponent<MonoBehaviour>()?.GetType().Name ?? g.name;
	}

	static string Suffix(Transform t, Dictionary<GameObject, string> labels)
	{
		return t != null && labels.TryGetValue(t.gameObject, out var name) ? " " + name : "";
	}

	static GameObject GameObjectOf(object value)
	{
		var g = value is Component c && c != null ? c.gameObject : value as GameObject;
		return g != null ? g : null;
	}
}
