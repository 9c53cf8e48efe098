/*
 * The game page: a level of match three against the clock. OnShow reads the level file (time, rows,
 * cols) through UHttp, lays one GemBackground and one Gem per cell and shows the LevelTip; play
 * starts when the tip calls handleCloseLevelTip. Runs of three or more equal gems vanish, mark their
 * cells finished and score 10 a gem times the chain; gems above fall and new ones drop in. The level
 * is cleared when every cell is finished, and lost when the time runs out.
 * The board rules work on a plain int[cols, rows] of gem kinds (-1 = empty) in static methods.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;
using LitJson;
using Event = Welrotec.Core.Events.Event;

/// <summary>
/// Owns the board as two parallel cols × rows arrays, gems and backs, indexed [x, y] with y growing
/// downwards. The state field gates input and the frame update. It moves WAIT → PLAY → MOVE →
/// (removal ⇄ FALL) → PLAY, with NOMORE and END as side exits.
/// </summary>
public class MainPage : PageInterface
{
	public Gem Gem_link;
	public GemBackground GemBackground_link;
	public GameTimer GameTimer_link;
	public GameScoreScript ScoreNum_link;
	public ComboTip ComboTip_link;
	public PopScoreStyle PopScore_link;
	public FlyScoreStyle FlyScore_link;
	public LevelTip LevelTip_link;
	public NoMore NoMore_link;

	public const int WAIT_STATE = 0;	//level tip, not started
	public const int PLAY_STATE = 1;	//input taken
	/// <summary>
	/// MOVE covers both the player's swap and the swap back; FALL is the only state that
	/// UpdateFrame animates.
	/// </summary>
	public const int MOVE_STATE = 2;	//swap
	public const int FALL_STATE = 3;
	public const int NOMORE_STATE = 4;
	public const int END_STATE = 5;

	/// <summary>
	/// Gems fall from rest under this constant acceleration, so the distance covered is
	/// FALL_ACC·t²/2: after 0.2 s a gem has dropped 40 pixels.
	/// </summary>
	private const float FALL_ACC = 2000f;	//flash pixels per second squared
	private const float BOARD_TOP = 165f;

	private int state = WAIT_STATE;
	private int rows;
	private int cols;
	private float timeLimit;
	private float startTime;
	private float fallStart;
	private int score;
	private int chain;
	private float BS;
	private float boardX;
	private float boardY;
	/// <summary>
	/// -1 means no gem is selected; Unselect puts both back to -1.
	/// </summary>
	private int selX = -1, selY = -1;
	/// <summary>
	/// The last swap's two cells, kept so that SwapComplete can swap them back when no line forms.
	/// </summary>
	private int swapX1, swapY1, swapX2, swapY2;

	/// <summary>
	/// A cell is null only from RemoveLines until Fall replaces the array, and after the level is
	/// cleared. Every other step expects a gem in each cell.
	/// </summary>
	private Gem[,] gems;
	private GemBackground[,] backs;

	private UHttp Http;
	private levelConfigUO levelUO;
	private DisplayObjectContainer BackLayer;
	private DisplayObjectContainer GemLayer;
	private GameTimer timeBar;
	private GameScoreScript ScoreNum;
	private ComboTip comboTip;
	private LevelTip levelTip;
	private NoMore noMore;

	public int State { get { return state; } }
	public int Score { get { return score; } }
	public Gem[,] Gems { get { return gems; } }
	public GemBackground[,] Backs { get { return backs; } }

	//interface method
	public void OnInit(int PAGE_INDEX)
	{
		base.OnInit(PAGE_INDEX);
		BS = GameConfig.BLOCKSIZE;

		ScoreNum = (GameScoreScript)Instantiate(ScoreNum_link);
		addChild(ScoreNum, true);
		ScoreNum.SetFlashPostion(240, 65);
		ScoreNum.init();

		timeBar = (GameTimer)Instantiate(GameTimer_link);
		addChild(timeBar, true);
		timeBar.SetFlashPostion(33, 125);
		timeBar.Init();

		comboTip = (ComboTip)Instantiate(ComboTip_link);
		addChild(comboTip, true);
		comboTip.SetFlashPostion(240, 400);
		comboTip.init();
	}

	public void OnShow(Hashtable Para)
	{
		// The init flag limits the listener and the level load to the first show of this page
		// instance.
		if(!init)
		{
			init = true;
			base.OnShow(Para);
			PageName = "MainPage";
			addEventListener(Event.FLY_SCORE_END, FlyScoreEndHandle);
			LoadLevel();
		}
	}

	//level file
	private void LoadLevel()
	{
		// Levels are numbered from 1, so level n reads entry n - 1 of GameConfig.levelList.
		levelUO = GameConfig.levelList[LevelConfig.current_level - 1] as levelConfigUO;
		Http = stage.GetObject().gameObject.AddComponent<UHttp>();
		Http.transform.parent = transform;
		Http.addEventListener(UHttp.EVENT_HTTP_LOADCOMPLETE, LevelLoadedHandle);
		Http.addEventListener(UHttp.EVENT_HTTP_ERROR, LevelErrorHandle);
		try
		{
			Http.Read(levelUO.levelFile, UHttp.json, true, levelUO.isResources, null);
		}
		catch(System.Exception)
		{
			//a missing Resources file
			LevelErrorHandle();
		}
	}

	public void LevelLoadedHandle(Event e)
	{
		try
		{
			// A parse failure or a conversion exception from any of the three reads lands in the
			// catch and takes the same path as a read error.
			JsonData json = JsonMapper.ToObject((string)(e.data as EventData).data);
			timeLimit = (int)json["time"];
			rows = (int)json["rows"];
			cols = (int)json["cols"];
		}
		catch(System.Exception)
		{
			LevelErrorHandle();
			return;
		}
		// Check records whether the level file could be read; LevelErrorHandle sets it to false.
		levelUO.Check = true;
		Http.Dispose();
		Http = null;
		StartLevel();
	}

	public void LevelErrorHandle()
	{
		// END_STATE stops UpdateFrame and all input before the page goes back to the level list
		// after 1.5 s.
		state = END_STATE;
		levelUO.Check = false;
		print("level " + LevelConfig.current_level + " (" + levelUO.levelFile + ") can not be read");
		ShowTip("font1", "Level load failed");
		StartCoroutine(BackToLevelPage());
	}

	//board
	private void StartLevel()
	{
		// Centres the board horizontally and then adds half a block, so a cell placed at x·BS in
		// the layers sits half a block in from the board's left edge. With cols = 8 and BS = 55
		// the board spans 440 pixels.
		boardX = (CoordinateSystem.Flash_DesignWidth - cols * BS) / 2 + BS / 2;
		boardY = BOARD_TOP + BS / 2;

		BackLayer = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		BackLayer.name = "BackLayer";
		addChild(BackLayer, true);
		BackLayer.SetFlashPostion(boardX, boardY);
		GemLayer = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		GemLayer.name = "GemLayer";
		addChild(GemLayer, true);
		GemLayer.SetFlashPostion(boardX, boardY);

		// FillBoard draws the starting kinds on a plain array first, so the board starts with no
		// line standing and at least one move.
		int[,] t = new int[cols, rows];
		FillBoard(t);
		gems = new Gem[cols, rows];
		backs = new GemBackground[cols, rows];
		for(int x = 0; x < cols; x++)
		{
			for(int y = 0; y < rows; y++)
			{
				GemBackground back = (GemBackground)Instantiate(GemBackground_link);
				BackLayer.addChild(back, true);
				back.SetFlashPostion(x * BS, y * BS);
				back.InteractiveRect = new Rect(0, 0, BS / 100f, BS / 100f);
				back.init(x, y);
				backs[x, y] = back;
				// Starting gems get offsetY 0; Fall passes the column's count of new gems instead.
				gems[x, y] = NewGem(x, y, 0, t[x, y]);
			}
		}

		// Play waits for the level tip: handleCloseLevelTip starts the clock and the frame
		// listener.
		levelTip = (LevelTip)Instantiate(LevelTip_link);
		addChild(levelTip, true);
		levelTip.SetFlashPostion(CoordinateSystem.Flash_DesignWidth / 2, CoordinateSystem.Flash_DesignHeight / 2);
		levelTip.init(LevelConfig.current_level);
	}

	private Gem NewGem(int x, int y, int offsetY, int type)
	{
		Gem gem = (Gem)Instantiate(Gem_link);
		GemLayer.addChild(gem, true);
		gem.init(x, y, offsetY);
		gem.setType(type);
		return gem;
	}

	//the gem kinds on the board, -1 where no gem stands
	public int[,] BoardTypes()
	{
		int[,] t = new int[cols, rows];
		for(int x = 0; x < cols; x++)
		{
			for(int y = 0; y < rows; y++)
			{
				// A null cell reads as -1, which FindRuns skips and Collapse treats as empty.
				t[x, y] = (gems[x, y] == null) ? -1 : gems[x, y].type;
			}
		}
		return t;
	}

	public void handleCloseLevelTip()
	{
		levelTip.Dispose();
		levelTip = null;
		Sound.PlaySound((int)SoundName.BeginClip);
		// startTime is the reference for both the time bar and the stars awarded in LevelCleared.
		startTime = Time.time;
		state = PLAY_STATE;
		addEventListener(Event.ENTER_FRAME, UpdateFrame);
	}

	public void UpdateFrame()
	{
		if(state == END_STATE)
		{
			return;
		}
		// The bar gets the fraction of time left, 1 at the start and 0 at the limit: with a 60 s
		// limit and 15 s gone it gets 0.75.
		float timeLeft = timeLimit - (Time.time - startTime);
		timeBar.ChangeTimer(timeLeft / timeLimit);
		// Time is checked before the fall step, so a limit reached mid-cascade ends the level even
		// while gems are still falling or swapping.
		if(timeLeft <= 0)
		{
			TimeUp();
		}
		else if(state == FALL_STATE)
		{
			UpdateFall();
		}
	}

	//input
	public void mouseDownHandle(int x, int y)
	{
		if(state != PLAY_STATE)
		{
			return;
		}
		// Pressing the selected gem again, or a gem that is not its neighbour, selects the pressed
		// gem instead, because IsNeighbour needs a distance of exactly 1.
		if(selX >= 0 && IsNeighbour(selX, selY, x, y))
		{
			TrySwap(x, y);
		}
		else
		{
			Select(x, y);
		}
	}

	//the up goes to the pressed cell: the pointer tells where it was released
	public void mouseUpHandle(int x, int y)
	{
		// Together with the press this allows dragging: the press selects a gem and releasing over
		// a neighbour swaps them. A press that already swapped has cleared selX, so this returns.
		if(state != PLAY_STATE || selX < 0)
		{
			return;
		}
		// Cells sit at multiples of BS in layer coordinates, so adding 0.5 before flooring rounds
		// to the nearest cell: mouseX 80 with BS 55 gives floor(1.95) = 1.
		int ux = (int)Mathf.Floor(GemLayer.mouseX / BS + 0.5f);
		int uy = (int)Mathf.Floor(GemLayer.mouseY / BS + 0.5f);
		if(ux >= 0 && ux < cols && uy >= 0 && uy < rows && IsNeighbour(selX, selY, ux, uy))
		{
			TrySwap(ux, uy);
		}
	}

	private bool IsNeighbour(int x1, int y1, int x2, int y2)
	{
		// Manhattan distance 1 means the same row or column and adjacent; diagonal cells give 2.
		return Mathf.Abs(x1 - x2) + Mathf.Abs(y1 - y2) == 1;
	}

	private void Select(int x, int y)
	{
		Unselect();
		selX = x;
		selY = y;
		gems[x, y].scale = 1.2f;
		Sound.PlaySound((int)SoundName.SelectClip);
	}

	private void Unselect()
	{
		if(selX >= 0)
		{
			gems[selX, selY].scale = 1;
			selX = selY = -1;
		}
	}

	private void TrySwap(int x, int y)
	{
		swapX1 = selX;
		swapY1 = selY;
		swapX2 = x;
		swapY2 = y;
		// The selection is cleared before the tween, so its gem goes back to scale 1 and no cell
		// stays selected during the move.
		Unselect();
		SwapGems(swapX1, swapY1, swapX2, swapY2, "SwapComplete");
	}

	private void SwapGems(int x1, int y1, int x2, int y2, string complete)
	{
		state = MOVE_STATE;
		Sound.PlaySound((int)SoundName.SwapClip);
		Gem a = gems[x1, y1];
		Gem b = gems[x2, y2];
		// The array and each gem's indexes change at once and only the picture waits for the 0.2 s
		// tween, so FindRuns in SwapComplete already sees the swapped kinds.
		gems[x1, y1] = b;
		gems[x2, y2] = a;
		a.indexX = x2;
		a.indexY = y2;
		b.indexX = x1;
		b.indexY = y1;
		// Neighbours share a row or a column, so only one axis tweens: x for a swap within a row,
		// y for a swap within a column.
		string key = (y1 == y2) ? "x" : "y";
		uTween.MoveTo(a, uTween.Hash(key, ((y1 == y2) ? x2 : y2) * BS, "time", 0.2f));
		// Only the second tween names the completion method, so it runs once per swap.
		uTween.MoveTo(b, uTween.Hash(key, ((y1 == y2) ? x1 : y1) * BS, "time", 0.2f,
			"oncomplete", complete, "oncompletetarget", gameObject));
	}

	public void SwapComplete()
	{
		// Drops a completion that arrives after TimeUp has set END_STATE.
		if(state != MOVE_STATE)
		{
			return;
		}
		ArrayList runs = FindRuns(BoardTypes());
		if(runs.Count == 0)
		{
			SwapGems(swapX2, swapY2, swapX1, swapY1, "SwapBackComplete");
			return;
		}
		// The player's own swap is chain 1; each cascade after a fall raises it in FallComplete.
		chain = 1;
		RemoveLines(runs);
	}

	public void SwapBackComplete()
	{
		if(state == MOVE_STATE)
		{
			state = PLAY_STATE;
		}
	}

	//lines
	private void RemoveLines(ArrayList runs)
	{
		bool[,] gone = new bool[cols, rows];
		// RunPoints fills gone and returns the points for each run in the order of runs, which the
		// loop below relies on.
		int[] points = RunPoints(runs, chain, gone);
		for(int i = 0; i < runs.Count; i++)
		{
			int[] run = (int[])runs[i];
			// score grows here at once; the number shown catches up only when the flying score
			// lands.
			score += points[i];
			// The popup goes to the run's middle gem: a row run from (2, 4) of length 3 centres at
			// x = 2 + 1·2/2 = 3, y = 4.
			ShowPopScore(points[i], boardX + (run[0] + run[2] * (run[4] - 1) / 2f) * BS,
				boardY + (run[1] + run[3] * (run[4] - 1) / 2f) * BS);
		}
		for(int x = 0; x < cols; x++)
		{
			for(int y = 0; y < rows; y++)
			{
				if(gone[x, y])
				{
					gems[x, y].Dispose();
					gems[x, y] = null;
					// A back stays finished once set, so clearing the same cell again adds nothing
					// to AllFinished.
					if(!backs[x, y].finished)
					{
						backs[x, y].setFinished();
					}
				}
			}
		}
		Sound.PlaySound((int)SoundName.GroupClip);
		if(chain >= 2)
		{
			comboTip.setInfo(chain);
		}
		// The clear check comes before Fall, so the last line ends the level without refilling the
		// board.
		if(AllFinished())
		{
			LevelCleared();
			return;
		}
		Fall();
	}

	private bool AllFinished()
	{
		// Every cell must have been in a removed line at least once; the gems left standing don't
		// matter.
		foreach(GemBackground back in backs)
		{
			if(!back.finished)
			{
				return false;
			}
		}
		return true;
	}

	private void ShowPopScore(int points, float px, float py)
	{
		PopScoreStyle pop = (PopScoreStyle)Instantiate(PopScore_link);
		addChild(pop, true);
		Hashtable para = new Hashtable();
		para.Add("endEvent", true);
		pop.addEventListener(Event.POP_SCORE_END, PopScoreEndHandle);
		pop.init(points, px, py, para);
	}

	public void PopScoreEndHandle(Event e)
	{
		// The pop passes itself as the event data. Its world position, turned into page
		// coordinates, is where the fly starts, and ScoreNum's position is where it ends.
		PopScoreStyle pop = (e.data as EventData).data as PopScoreStyle;
		FlyScoreStyle fly = (FlyScoreStyle)Instantiate(FlyScore_link);
		addChild(fly, true);
		fly.init(pop.score, new Point(globalXToLocalX(pop.worldX), globalYToLocalY(pop.worldY)), new Point(ScoreNum.x, ScoreNum.y));
		pop.Dispose();
	}

	public void FlyScoreEndHandle(Event e)
	{
		Hashtable para = new Hashtable();
		para.Add("addNum", 0);
		// The landing score arrives as the event's data and is cast to int for the counter.
		ScoreNum.TweenToNumber((int)e.data, para);
	}

	//fall and refill
	private void Fall()
	{
		int[,] t = BoardTypes();
		// Collapse packs the kinds to the bottom of each column and reports where each gem came
		// from. Refill then draws kinds for the empty top cells, so t ends as the full new board.
		int[,] from = Collapse(t);
		Refill(t);
		// A new array is built because gems are read from their old rows while others are placed;
		// writing in place could overwrite a gem before it is moved.
		Gem[,] next = new Gem[cols, rows];
		for(int x = 0; x < cols; x++)
		{
			// fresh counts the empty cells at the top of the column, which is how many new gems
			// drop in there.
			int fresh = 0;
			for(int y = 0; y < rows; y++)
			{
				if(from[x, y] < 0)
				{
					fresh++;
				}
			}
			for(int y = 0; y < rows; y++)
			{
				Gem gem;
				if(from[x, y] >= 0)
				{
					gem = gems[x, from[x, y]];
					gem.indexY = y;
				}
				else
				{
					gem = NewGem(x, y, fresh, t[x, y]);
				}
				// Every gem falls from where it is now to its row's position. A gem that does not
				// move has equal start and end, so it is done at once.
				gem.startFallY = gem.y;
				gem.endFallY = y * BS;
				next[x, y] = gem;
			}
		}
		gems = next;
		fallStart = Time.time;
		state = FALL_STATE;
	}

	private void UpdateFall()
	{
		float t = Time.time - fallStart;
		// All moving gems cover the same distance at each moment, so the longest fall ends last: 2
		// cells (110 pixels at BS 55) take √(2·110/2000) ≈ 0.33 s.
		float d = FALL_ACC * t * t / 2;
		bool done = true;
		foreach(Gem gem in gems)
		{
			float ny = gem.startFallY + d;
			if(ny >= gem.endFallY)
			{
				ny = gem.endFallY;
			}
			else
			{
				done = false;
			}
			gem.y = ny;
		}
		// done stays true only when every gem has reached its end.
		if(done)
		{
			FallComplete();
		}
	}

	private void FallComplete()
	{
		int[,] t = BoardTypes();
		ArrayList runs = FindRuns(t);
		// A fall that forms new lines removes them at the raised chain. RemoveLines, Fall and
		// FallComplete repeat until the board settles.
		if(runs.Count > 0)
		{
			chain++;
			RemoveLines(runs);
		}
		else if(!HasMove(t))
		{
			ShowNoMore();
		}
		else
		{
			state = PLAY_STATE;
		}
	}

	//no move left
	private void ShowNoMore()
	{
		// NOMORE blocks input while the clock keeps running.
		state = NOMORE_STATE;
		noMore = (NoMore)Instantiate(NoMore_link);
		addChild(noMore, true);
		noMore.SetFlashPostion(CoordinateSystem.Flash_DesignWidth / 2, CoordinateSystem.Flash_DesignHeight / 2);
		noMore.init();
		StartCoroutine(ShuffleHandle());
	}

	private IEnumerator ShuffleHandle()
	{
		yield return new WaitForSeconds(1);
		int[,] t = BoardTypes();
		// Shuffle works on the kinds only. The gem objects stay in their cells, and those whose
		// kind changed are retyped.
		Shuffle(t);
		for(int x = 0; x < cols; x++)
		{
			for(int y = 0; y < rows; y++)
			{
				if(gems[x, y].type != t[x, y])
				{
					gems[x, y].setType(t[x, y]);
				}
			}
		}
		noMore.HideWindow(null);
		yield return new WaitForSeconds(0.6f);
		noMore.Dispose();
		noMore = null;
		// Time may have run out during the waits, so only a board still in NOMORE goes back to
		// play.
		if(state == NOMORE_STATE)
		{
			state = PLAY_STATE;
		}
	}

	//end
	private void TimeUp()
	{
		// ChangeTimer(0) replaces the negative fraction the frame may have computed after passing
		// the limit.
		state = END_STATE;
		timeBar.ChangeTimer(0);
		Sound.PlaySound((int)SoundName.GameOverClip);
		StartCoroutine(BackToLevelPage());
	}

	private void LevelCleared()
	{
		state = END_STATE;
		Sound.PlaySound((int)SoundName.LevelClearClip);
		// The stars use the time left at the moment the last line goes.
		GameData.getInstance().SaveLevelResult(LevelConfig.current_level, score, StarsFor(timeLimit - (Time.time - startTime), timeLimit));
		// Finishing the last level leaves current_level unchanged.
		if(LevelConfig.current_level < LevelConfig.total_level)
		{
			LevelConfig.before_level = LevelConfig.current_level;
			LevelConfig.current_level++;
		}
		StartCoroutine(BackToLevelPage());
	}

	private IEnumerator BackToLevelPage()
	{
		yield return new WaitForSeconds(1.5f);
		stage.BackToPage(GameConfig.LEVEL_INDEX);
	}

	//board rules
	public static int StarsFor(float timeLeft, float timeLimit)
	{
		// More than half the limit left gives 3 stars, more than a quarter gives 2, anything else
		// gives 1. With 60 s, 31 s left gives 3, exactly 30 s gives 2 and 15 s gives 1.
		if(timeLeft > timeLimit / 2)
		{
			return 3;
		}
		if(timeLeft > timeLimit / 4)
		{
			return 2;
		}
		return 1;
	}

	//every horizontal and vertical run of three or more equal gems: int[] { x, y, dx, dy, length }
	public static ArrayList FindRuns(int[,] t)
	{
		ArrayList runs = new ArrayList();
		int w = t.GetLength(0), h = t.GetLength(1);
		// dy = 0 scans rows (dx = 1) and dy = 1 scans columns (dx = 0), so all horizontal runs
		// come before the vertical ones.
		for(int dy = 0; dy < 2; dy++)
		{
			int dx = 1 - dy;
			for(int x = 0; x < w; x++)
			{
				for(int y = 0; y < h; y++)
				{
					// Empty cells, and cells that continue the previous cell's run, are skipped,
					// so each run is recorded once from its first cell. Row kinds 2,2,2,5 give {
					// 0, y, 1, 0, 3 } and nothing from x = 1.
					if(t[x, y] < 0 || (x - dx >= 0 && y - dy >= 0 && t[x - dx, y - dy] == t[x, y]))
					{
						continue;
					}
					int len = 1;
					while(x + dx * len < w && y + dy * len < h && t[x + dx * len, y + dy * len] == t[x, y])
					{
						len++;
					}
					if(len >= 3)
					{
						runs.Add(new int[] { x, y, dx, dy, len });
					}
				}
			}
		}
		return runs;
	}

	//points of each run, 10 a gem times the chain; a gem in two runs counts once. Marks the gems gone.
	public static int[] RunPoints(ArrayList runs, int chain, bool[,] gone)
	{
		int[] points = new int[runs.Count];
		for(int i = 0; i < runs.Count; i++)
		{
			int[] run = (int[])runs[i];
			// A gem where two runs cross is scored by the first run, which is the horizontal one:
			// a T of two three-gem runs at chain 1 scores 30 and 20.
			for(int j = 0; j < run[4]; j++)
			{
				int x = run[0] + run[2] * j, y = run[1] + run[3] * j;
				if(!gone[x, y])
				{
					gone[x, y] = true;
					points[i] += 10 * chain;
				}
			}
		}
		return points;
	}

	//whether one swap of neighbours makes a line (the board has none standing)
	public static bool HasMove(int[,] t)
	{
		int w = t.GetLength(0), h = t.GetLength(1);
		for(int x = 0; x < w; x++)
		{
			for(int y = 0; y < h; y++)
			{
				for(int dy = 0; dy < 2; dy++)
				{
					// Each cell is tried with its right neighbour (dy = 0) and the one below (dy =
					// 1), which covers every adjacent pair once.
					int x2 = x + 1 - dy, y2 = y + dy;
					if(x2 >= w || y2 >= h)
					{
						continue;
					}
					// The swap is made on t itself and undone before anything returns, so t is
					// left unchanged. Every trial runs FindRuns over the whole board.
					int k = t[x, y];
					t[x, y] = t[x2, y2];
					t[x2, y2] = k;
					bool line = FindRuns(t).Count > 0;
					t[x2, y2] = t[x, y];
					t[x, y] = k;
					if(line)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	//random kinds, no line standing, at least one move
	public static void FillBoard(int[,] t)
	{
		int w = t.GetLength(0), h = t.GetLength(1);
		// The whole board is drawn again until HasMove finds a move.
		do
		{
			for(int x = 0; x < w; x++)
			{
				for(int y = 0; y < h; y++)
				{
					// Cells fill column by column, so the two cells to the left and the two above
					// are already set. A kind is redrawn while it would complete three with them.
					// At most two kinds are ruled out, so with GEMS_TYPES at 6 each draw succeeds
					// with a chance of at least 4/6.
					do
					{
						t[x, y] = Random.Range(0, GameConfig.GEMS_TYPES);
					}
					while((x >= 2 && t[x - 1, y] == t[x, y] && t[x - 2, y] == t[x, y])
						|| (y >= 2 && t[x, y - 1] == t[x, y] && t[x, y - 2] == t[x, y]));
				}
			}
		}
		while(!HasMove(t));
	}

	//the same gems in a new order, until no line stands and a move exists (a new board if none is found)
	public static void Shuffle(int[,] t)
	{
		int w = t.GetLength(0), h = t.GetLength(1);
		for(int tries = 0; tries < 1000; tries++)
		{
			ArrayList kinds = new ArrayList();
			// foreach walks a 2D array with the last index fastest, the same order as t[i / h, i %
			// h] below (h = 3, i = 4 gives [1, 1]). So exactly the collected kinds are written
			// back, in a new order.
			foreach(int k in t)
			{
				kinds.Add(k);
			}
			kinds = publicMethods.RandomArray(kinds);
			for(int i = 0; i < w * h; i++)
			{
				t[i / h, i % h] = (int)kinds[i];
			}
			if(FindRuns(t).Count == 0 && HasMove(t))
			{
				return;
			}
		}
		// After 1000 failed tries the board is drawn fresh, which can change how many gems of each
		// kind there are.
		FillBoard(t);
	}

	//gems fall to the bottom of each column; returns the row each cell's gem came from, -1 where it is empty now
	public static int[,] Collapse(int[,] t)
	{
		int w = t.GetLength(0), h = t.GetLength(1);
		int[,] from = new int[w, h];
		for(int x = 0; x < w; x++)
		{
			// to is the lowest free row. Gems are copied down from the bottom up, so their order
			// in the column is kept.
			int to = h - 1;
			for(int y = h - 1; y >= 0; y--)
			{
				if(t[x, y] >= 0)
				{
					t[x, to] = t[x, y];
					from[x, to] = y;
					to--;
				}
			}
			// Rows above the last moved gem become empty: a column 3,-1,5,-1 (top to bottom)
			// becomes -1,-1,3,5 with from -1,-1,0,2.
			for(int y = to; y >= 0; y--)
			{
				t[x, y] = -1;
				from[x, y] = -1;
			}
		}
		return from;
	}

	public static void Refill(int[,] t)
	{
		for(int x = 0; x < t.GetLength(0); x++)
		{
			for(int y = 0; y < t.GetLength(1); y++)
			{
				// Only empty cells get a random kind. New drops may form lines, which FallComplete
				// then removes.
				if(t[x, y] < 0)
				{
					t[x, y] = Random.Range(0, GameConfig.GEMS_TYPES);
				}
			}
		}
	}

	public void Dispose()
	{
		// Listeners are cleared first, so no event reaches the page while it is being torn down.
		clearEvents();
		base.Dispose();
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if(!deleted)
		{
			Dispose();
		}
	}
}
