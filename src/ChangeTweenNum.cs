/*
 * Animates a GameScoreScript's shown score upward. Change adds an amount to a pending total, and
 * each ENTER_FRAME tick moves at most one step of it into score and redraws with ShowScore. An
 * optional delay holds ticking back through a coroutine. When nothing is pending, the tick handler
 * detaches itself and sends the configured message to CallbackTarget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welrotec.Core.Display;
using Welrotec.Core.Utils;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

public class ChangeTweenNum : NumEffect
{
    private int AddScore;
    private int tmp_add = 5;
    private string Callback;
    private GameObject CallbackTarget;
    private float delay;
    public ChangeTweenNum()
    {
        Name = "ChangeTweenNum";
    }
    public void reInit(int initScore)
    {
        this.reInit();
        score = initScore;
        AddScore = 0;
        tmp_add = 5;
        ShowScore();
    }
    public void init(GameScoreScript Target, int tScore, Hashtable Value)
    {
        base.init(Target, tScore, Value);
        Callback = (string)Value["Callback"];
        CallbackTarget = (GameObject)Value["CallbackTarget"];
        AddScore = 0;
        ShowScore();
    }
    public void Change(Hashtable Value)
    {
        base.Change(Value);

        // Score is an increment added to what is still pending, not a target, and an add of 0
        // falls back to a step of 5.
        int AddNum = (int)Value["Score"];
        int AddScore_tmp = (int)Value["add"];
        tmp_add = AddScore_tmp;
        if (tmp_add == 0)
        {
            tmp_add = 5;
        }
        AddScore = AddScore + AddNum;
        float tmp = 0.01f;
        // Larger pending totals force a bigger minimum step: 30 to 99 at least 15, 151 to 1000 at
        // least 30, over 1000 at least 60. E.g. 200 pending with add 0 gives steps of 30, so the
        // pending amount reaches zero on the seventh tick.
        if (AddScore < 30)
        {
            tmp = 0.2f;
        }
        else if (AddScore < 100)
        {
            tmp = 0.02f;
            if (tmp_add < 15)
            {
                tmp_add = 15;
            }
        }
        else if (AddScore > 1000)
        {
            if (tmp_add < 60)
            {
                tmp_add = 60;
            }
        }
        else if (AddScore > 150)
        {
            if (tmp_add < 30)
            {
                tmp_add = 30;
            }
        }

        framespeed = tmp;
        // Detaching here and re-attaching only after any delay keeps counting paused while a delay
        // runs.
        this.removeEventListener(Event.ENTER_FRAME, new EventHandlerFunction(ScoreAddScore));

        // delay is a field, so a call without a delay entry reuses the last one given.
        if (Value.Contains("delay"))
        {
            delay = (float)Value["delay"];
        }

        if (delay > 0)
        {
            StopCoroutine("DelayDoHandle");
            StartCoroutine("DelayDoHandle");
        }
        else
        {
            this.addEventListener(Event.ENTER_FRAME, new EventHandlerFunction(ScoreAddScore));
        }
    }
    IEnumerator DelayDoHandle()
    {
        yield return new WaitForSeconds(delay);
        removeEventListener(Event.ENTER_FRAME, new EventHandlerFunction(ScoreAddScore));
        this.addEventListener(Event.ENTER_FRAME, new EventHandlerFunction(ScoreAddScore));
    }
    public void ScoreAddScore()
    {
        // The final step adds only the remainder, and the tick after pending reaches zero detaches
        // the handler and fires the callback.
        if (AddScore > 0)
        {
            if (AddScore - tmp_add >= 0)
            {
                score = score + tmp_add;
                AddScore = AddScore - tmp_add;
            }
            else
            {
                score = score + AddScore;
                AddScore = 0;
            }
            ShowScore();
        }
        else
        {
            this.removeEventListener(Event.ENTER_FRAME, new EventHandlerFunction(ScoreAddScore));
            AddScore = 0;
            if (Callback != null && CallbackTarget != null)
            {
                CallbackTarget.SendMessage(Callback);
            }
        }
    }
    public void Dispose()
    {
        StopCoroutine("DelayDoHandle");
        Callback = null;
        CallbackTarget = null;
        base.Dispose();
        Destroy(gameObject);
    }
    /// <summary>
    /// Destruction from outside is routed through Dispose unless deleted is already set.
    /// </summary>
    void OnDestroy()
    {
        if (!deleted)
        {
            this.Dispose();
        }
    }
}
