/*
 * Flies a score label from a start point to an end point along a randomly bent curve, then reports
 * it and destroys itself. init shows the score in Txt, builds x and y splines and starts a Timer
 * whose ticks drive OnMoveFonting by a Percent value. One parameter table carries the end point,
 * angle and effect flags to both handlers. On completion the label snaps to the end, the timer is
 * disposed and FLY_SCORE_END is dispatched to the root with the score.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Utils;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

public class FlyScoreStyle : DisplayObjectContainer
{
    public GameScoreScript Txt;

    private Timer flyTimer;
    private Spline spX;
    private Spline spY;
    private int Score;
    private float MaxScale = 0.8f;
    public FlyScoreStyle()
    {

    }
    public void init(int score, Point b_pos, Point e_pos, Hashtable Para2 = null)
    {
        Score = score;
        Txt.init();
        Txt.setNumber(score);

        Point StartPos = b_pos;
        Point EndPos = e_pos;
        float maxTime = 1;
        if (Para2 != null && Para2.ContainsKey("maxTime"))
        {
            maxTime = (float)Para2["maxTime"];
        }

        float speed = 4;
        float maxAngle = 2f;

        //defualt ////////
        float delay = 0;
        if (Para2 != null && Para2.ContainsKey("delay"))
        {
            delay = (float)Para2["delay"];
        }

        float mid_dis = 1.02f;
        float mid_dis2 = 1.04f;
        float mid_dis1_rand = 0.2f;
        float mid_dis2_rand = 0.2f;
        bool change_size = false;
        bool change_alpha = false;
        bool change_rotation = false;

        //计算float范围
        float angle = Random.Range(0, maxAngle);
        float dis = Mathf.Sqrt((EndPos.x - StartPos.x) * (EndPos.x - StartPos.x) + (EndPos.y - StartPos.y) * (EndPos.y - StartPos.y));
        // Flight time scales with distance and is clamped to between 0.4 and maxTime, with the 0.4
        // floor winning if maxTime is smaller. E.g. distance 2 with maxTime 1 and speed 4 gives
        // 0.5, while distance 1 gives 0.25, which is raised to 0.4.
        float spendTime = maxTime * dis / speed;

        if (spendTime < 0.4f)
        {
            spendTime = 0.4f;
        }
        else if (spendTime > maxTime)
        {
            spendTime = maxTime;
        }


        //计算第三个控制曲线
        float sX = StartPos.x;
        float sY = StartPos.y;

        float eX = EndPos.x;
        float eY = EndPos.y;

        // Each control coordinate lies on the end-to-start line, scaled by a factor near 1.02 or
        // 1.04 plus up to 0.2 either way, so it lands near the start. E.g. start 0, end 10 and
        // factor 1.02 give -0.2. Independent x and y factors bend the path.
        float mX = (-eX + sX) * (mid_dis + Random.Range(-mid_dis1_rand, mid_dis1_rand)) + eX;
        float mY = (-eY + sY) * (mid_dis2 + Random.Range(-mid_dis2_rand, mid_dis2_rand)) + eY;

        spX = new Spline(sX, mX, eX);
        spY = new Spline(sY, mY, eY);

        Hashtable execute = new Hashtable();
        execute.Add("endX", eX);
        execute.Add("endY", eY);
        execute.Add("angle", angle);
        execute.Add("c_size", change_size);
        execute.Add("c_alpha", change_alpha);
        execute.Add("c_rotation", change_rotation);
        Hashtable Para = new Hashtable();

        // One table serves as both the update and the complete parameters, so the handlers read
        // the end point and flags back from the event.
        Para.Add("updatePara", execute);
        Para.Add("completePara", execute);
        if (delay > 0)
        {
            Para.Add("delay", delay);
        }

        // A Timer is only created when none exists, and completion disposes it and nulls the
        // field.
        if (flyTimer == null)
        {
            flyTimer = stage.GetObject().gameObject.AddComponent<Timer>();
            addChild(flyTimer, true);
            flyTimer.init(Timer.TIMER_ONELOOP_UPDATE, spendTime, 1, Para);
        }

        x = b_pos.x;
        y = b_pos.y;

        flyTimer.addEventListener(TimerEvent.TIMER, new DataEventHandlerFunction(OnMoveFonting));
        flyTimer.addEventListener(TimerEvent.TIMER_COMPLETE, new DataEventHandlerFunction(OnMoveFontComplete));
        flyTimer.start(0);
    }



    public void OnMoveFonting(Event e)
    {
        Hashtable para = (e.data as TimerEvent).TimePara;
        float percent = (float)para["Percent"];
        float angle = (float)para["angle"];
        bool c_size = (bool)para["c_size"];
        bool c_alpha = (bool)para["c_alpha"];
        bool c_rotation = (bool)para["c_rotation"];

        float FlyX = spX.getPoint(percent);
        float FlyY = spY.getPoint(percent);

        SetFlashPostion(FlyX, FlyY);
        // With every flag set false in init, only position changes. When enabled, scale falls from
        // 1 to MaxScale over the flight, and alpha follows only if size changes too.
        if (c_size)
        {
            float s = 1 - percent * (1 - MaxScale);
            scale = s;
            if (c_alpha)
            {
                alpha = s;
            }
        }
        if (c_rotation)
        {
            rotation = 90 * (1 - 2 * angle) * percent;
        }
    }
    public void OnMoveFontComplete(Event e)
    {
        Hashtable para = (e.data as TimerEvent).TimePara;
        flyTimer.ClearTimerEventPara();
        removeEventListener(TimerEvent.TIMER, new DataEventHandlerFunction(OnMoveFonting));
        removeEventListener(TimerEvent.TIMER_COMPLETE, new DataEventHandlerFunction(OnMoveFontComplete));

        float endX = (float)para["endX"];
        float endY = (float)para["endY"];
        // Placing the label exactly at the stored end point does not depend on the last tick's
        // Percent.
        SetFlashPostion(endX, endY);
        scale = MaxScale;
        flyTimer.Dispose();
        flyTimer = null;

        (root as MainPage).dispatch(Event.FLY_SCORE_END, Score);
        Dispose();
    }
    public void Dispose()
    {
        clearEvents();
        base.Dispose();
        Destroy(gameObject);
    }
    void OnDestroy()
    {
        if (!deleted)
        {
            this.Dispose();
        }
    }
}
