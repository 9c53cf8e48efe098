/*
 * Runs the high score page. OnInit prepares the score display and builds six text labels. It then
 * shows the stored high score for levelMode_Index. OnShow works only on its first call: it hooks
 * up five buttons, shows flow ads, and picks the rate popup or showTuijianApp at random. The
 * handlers play the button sound. They then open the leaderboard or more games, go forward to the
 * level page, or go back to the menu.
 */
using System;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Events;
using UnityEngine;

public class HighPage : PageInterface
{
    public SimpleButton BackButtom;
    public DisplayObjectContainer backTxt;

    public SimpleButton MoreButtom;
    public DisplayObjectContainer MoreTxt;

    public SimpleButton PlayButtom;
    public DisplayObjectContainer PlayTxt;

    public SimpleButton RankButtom;
    public DisplayObjectContainer RankTxt;

	public SimpleButton FeedbackButtom;
    public DisplayObjectContainer FeedbackTxt;
    public DisplayObjectContainer TitleTxt;

    public GameScoreScript HighNum;

    public HighPage()
    {
    }

    public void OnInit(int PAGE_INDEX)
    {
        base.OnInit(PAGE_INDEX);
        // HighNum is initialised here, before setNumber fills it at the end of OnInit.
        HighNum.init();
        ImageText backText = stage.GetInstantiateObject("Font") as ImageText;
        backTxt.addChild(backText, true);
        Hashtable ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 17f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 2);
        ht.Add("align", ImageText.alignCenter);
        backText.Init("font1", "Back", ht);

        ImageText moreText = stage.GetInstantiateObject("Font") as ImageText;
        MoreTxt.addChild(moreText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 17f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 2);
        ht.Add("align", ImageText.alignCenter);
        moreText.Init("font1", "More", ht);

        ImageText titleText = stage.GetInstantiateObject("Font") as ImageText;
        TitleTxt.addChild(titleText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 17f);
        ht.Add("sortLayer", "GroundLayer");
        // Only the title uses sortId 9; the other labels use 2.
        ht.Add("sortId", 9);
        ht.Add("align", ImageText.alignCenter);
        titleText.Init("font1", "HighScore", ht);

        ImageText PlayText = stage.GetInstantiateObject("Font") as ImageText;
        PlayTxt.addChild(PlayText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 17f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 2);
        ht.Add("align", ImageText.alignCenter);
        PlayText.Init("font1", "Play Game", ht);

        ImageText RankText = stage.GetInstantiateObject("Font") as ImageText;
        RankTxt.addChild(RankText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 17f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId",2 );
        ht.Add("align", ImageText.alignCenter);
        RankText.Init("font1", "Ranking", ht);

        ImageText feedbackText = stage.GetInstantiateObject("Font") as ImageText;
        FeedbackTxt.addChild(feedbackText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 17f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 2);
        ht.Add("align", ImageText.alignCenter);
        feedbackText.Init("font1", "FeedBack", ht);

        // When GameData.InitAry has run with LeaderNum 1, levelMode_Index is 0, so this reads the
        // first high score slot.
        HighNum.setNumber(GameData.getInstance().getHighScore(GameData.getInstance().levelMode_Index));
    }

    public void OnShow(Hashtable Para)
    {

        // The guard keeps buttons from getting duplicate listeners and keeps ads and popups from
        // reappearing on repeat calls.
        if (!init)
        {
            PageName = "HighPage";
            init = true;
            base.OnShow(Para);
            BackButtom.addEventListener(MouseEvent.MOUSE_UP, BackHandle);
            MoreButtom.addEventListener(MouseEvent.MOUSE_UP, MoreHandle);
            PlayButtom.addEventListener(MouseEvent.MOUSE_UP, PlayHandle);
            RankButtom.addEventListener(MouseEvent.MOUSE_UP, RankHandle);
			FeedbackButtom.addEventListener(MouseEvent.MOUSE_UP, FeedBackHandle);
            
            // Flow ads are requested before the popup choice, on the first show only.
            stage.FlowAdsObject.ShowFlowAds(70, 110);
            // Range(0, 10) gives 0 to 9, so values below 4 choose the rate popup 40% of the time;
            // otherwise showTuijianApp.
            int a = UnityEngine.Random.Range(0, 10);
            if (a < 4)
            {
                root.ShowPopUpRate(false);

            }
            else
            {
                root.showTuijianApp(false);
            }
        }
    }

    public void RankHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1f, 0f, 0f);
        GameData.getInstance().ShowLeaderBoard();
    }
    public void MoreHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1f, 0f, 0f);
        GameData.getInstance().ShowMoreGame();
    }
    /// <summary>
    /// Play moves forward with GoToPage, while Back uses BackToPage to the menu.
    /// </summary>
    public void PlayHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1f, 0f, 0f);
        stage.GoToPage(GameConfig.LEVEL_INDEX, null);
    }
    public void BackHandle() {
        Sound.PlaySound(GameConfig.ButtonClip, 1f, 0f, 0f);
        stage.BackToPage(GameConfig.MENU_INDEX, null);
    }
    public void Dispose()
    {
        clearEvents();
        base.Dispose();
        UnityEngine.Object.Destroy(this.gameObject);
    }
    void OnDestroy()
    {
        if (!deleted)
            Dispose();
    }

}
