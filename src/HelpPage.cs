/*
 * Runs the help screen page. OnInit clones a text object from the stage's "Font" template for each
 * label and help paragraph, attaches it to its container, then initialises it with a settings
 * table. OnShow works only on its first call: it names the page, runs the base OnShow, shows
 * either the rate popup or showTuijianApp at random, and hooks up the Back and More buttons.
 * Dispose clears listeners, disposes the base, then destroys this GameObject.
 */
using System;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Events;
using UnityEngine;

public class HelpPage : PageInterface
{

    public SimpleButton BackButtom;
    public DisplayObjectContainer BackTxt;

    public SimpleButton MoreButton;
    public DisplayObjectContainer MoreTxt;

    public DisplayObjectContainer TitleTxt;
    public DisplayObjectContainer HelpTxt1;
    public DisplayObjectContainer HelpTxt2;
    public DisplayObjectContainer HelpTxt3;
    public HelpPage()
    {
    }

    public void OnInit(int PAGE_INDEX)
    {
        base.OnInit(PAGE_INDEX);

        ImageText backText = stage.GetInstantiateObject("Font") as ImageText;
        BackTxt.addChild(backText, true);
        // A fresh table is built for each text so settings don't carry over; the title, for
        // example, has no "scale" entry.
        Hashtable ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 16f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 9);
        ht.Add("scale", 0.9f);
        ht.Add("align", ImageText.alignCenter);
        backText.Init("font1", "Back", ht);

        ImageText moreText = stage.GetInstantiateObject("Font") as ImageText;
        MoreTxt.addChild(moreText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 16f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 9);
        ht.Add("scale", 0.9f);
        ht.Add("align", ImageText.alignCenter);
        moreText.Init("font1", "More", ht);

        ImageText titleText = stage.GetInstantiateObject("Font") as ImageText;
        TitleTxt.addChild(titleText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("fontWidth", 17f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 9);
        ht.Add("align", ImageText.alignCenter);
        titleText.Init("font1", "Help", ht);

        ImageText helpText = stage.GetInstantiateObject("Font") as ImageText;
        HelpTxt1.addChild(helpText, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        // Only the three paragraphs get rowWidth and rowHeight, and they use sortId 2 where the
        // labels use 9.
        ht.Add("rowWidth", 400f);
        ht.Add("fontWidth", 17f);
        ht.Add("rowHeight", 28f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 2);
        ht.Add("align", ImageText.alignCenter);
        helpText.Init("font1", "Destroy gems by creating lines of 3 or more gems of the same kind.You Clear a level when gems had been destroyed at all the postions", ht);

        ImageText helpText2 = stage.GetInstantiateObject("Font") as ImageText;
        HelpTxt2.addChild(helpText2, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("rowWidth", 400f);
        ht.Add("fontWidth", 17f);
        ht.Add("rowHeight", 28f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 2);
        ht.Add("align", ImageText.alignCenter);
        helpText2.Init("font1", "Move the gems by using your finger to click and swap adjacent gems.", ht);

        ImageText helpText3 = stage.GetInstantiateObject("Font") as ImageText;
        HelpTxt3.addChild(helpText3, true);
        ht = new Hashtable();
        ht.Add("offY", -14f);
        ht.Add("rowWidth", 400f);
        ht.Add("fontWidth", 17f);
        ht.Add("rowHeight", 28f);
        ht.Add("sortLayer", "GroundLayer");
        ht.Add("sortId", 2);
        ht.Add("align", ImageText.alignCenter);
        helpText3.Init("font1", "Do not forget submit you highscores to leaderboard,have fun!!", ht);
    }

    public void OnShow(Hashtable Para)
    {

        // The init guard makes repeat calls do nothing, so the popup shows once and the listeners
        // are not added twice.
        if (!init)
        {
            PageName = "HelpPage";
            init = true;
            base.OnShow(Para);
            // Range(0, 10) on ints returns 0 to 9; values 0 to 3 pick the rate popup (4 in 10),
            // and 4 to 9 pick showTuijianApp.
            int a = UnityEngine.Random.Range(0, 10);
            if (a < 4)
            {
                root.ShowPopUpRate(false);
            }
            else
            {
                root.showTuijianApp(false);
            }

            BackButtom.addEventListener(MouseEvent.MOUSE_UP, BackHandle);
            MoreButton.addEventListener(MouseEvent.MOUSE_UP, MoreHandle);
        }
    }
    public void MoreHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1f, 0f, 0f);
        GameData.getInstance().ShowMoreGame();
    }
    /// <summary>
    /// Plays the button sound, then returns to the menu page with no parameters.
    /// </summary>
    public void BackHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1f, 0f, 0f);
        stage.BackToPage(GameConfig.MENU_INDEX, null);
    }

    public void Dispose()
    {
        // Listeners are cleared before the base disposal, and the GameObject is destroyed last.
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
