/*
 * Builds and runs the main menu page. OnInit places the corner buttons, the icon and the four
 * large buttons, sets the initial sound marker, and hangs an ImageText label on each button's text
 * container. OnShow does its work only once, guarded by the init flag: it attaches mouse-up
 * handlers, shows one of two popups at random and shows the floating ad. Each handler plays the
 * button clip, then toggles sound, opens a service view or switches page through stage.GoToPage.
 */
using UnityEngine;
using System.Collections;

using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;

public class MenuPage:PageInterface
{

    public TweenButton RankBtn;
    public TweenButton FeedBackBtn;
    public TweenButton SoundBtn;
    public GameObject SoundX;

    public SimpleButton PlayButton;
    public DisplayObjectContainer PlayTxt;
    public SimpleButton MoreButton;
    public DisplayObjectContainer MoreTxt;
    public SimpleButton HelpButton;
    public DisplayObjectContainer HelpTxt;
    public SimpleButton HighButton;
    public DisplayObjectContainer HighTxt;
    public DisplayObject Icon;

    public void OnInit(int PAGE_INDEX)
    {
        base.OnInit(PAGE_INDEX);
        
        // The X marker is visible while sound is off, so it always shows the inverse of the sound
        // flag.
        SoundX.SetActive(!GameData.getInstance().sound);
        
        // Debug builds force InAdShow to 1, so the feedback button stays visible when the check
        // below runs.
        if(GameData.IsDebug){
            GameData.getInstance().InAdShow = 1;
        }
        addChild(SoundBtn,false);
        addChild(FeedBackBtn,false);
        if(GameData.getInstance().InAdShow == 0){
            FeedBackBtn.gameObject.SetActive(false);
        }
        addChild(RankBtn,false);
        addChild(Icon,false);
        // Lifts the icon by half of clip_flash_height; a height of 100 moves it up 50 units.
        Icon.y -= ScreenAdaptation.clip_flash_height/2;
        
        addChildAdapte(PlayButton,false);
        addChildAdapte(HighButton,false);
        addChildAdapte(HelpButton,false);
        // A "Fish" leaderboard type hides the More button and moves Play down 50 units, which
        // fills the space.
        if (!GameData.getInstance().LeaderBoardType.Equals("Fish")){
            addChildAdapte(MoreButton,false);
        }else{
            MoreButton.visible = false;
            PlayButton.y += 50;
        }
        
        // The four labels share one settings set: offset -14, width 18, GroundLayer sort 3,
        // centred. Only the text and the parent container differ.
        ImageText Font1 = stage.GetInstantiateObject("Font") as ImageText;
        PlayTxt.addChild(Font1,true);
        Hashtable cfg = new Hashtable();
        cfg.Add("offY",-14f);
        cfg.Add("fontWidth",18f);
        cfg.Add("sortLayer","GroundLayer");
        cfg.Add("sortId",3);
        cfg.Add("align",ImageText.alignCenter);
        Font1.Init("font1", "Play Game",cfg);

        ImageText Font2 = stage.GetInstantiateObject("Font") as ImageText;
        MoreTxt.addChild(Font2,true);
        cfg = new Hashtable();
        cfg.Add("offY",-14f);
        cfg.Add("fontWidth",18f);
        cfg.Add("sortLayer","GroundLayer");
        cfg.Add("sortId",3);
        cfg.Add("align",ImageText.alignCenter);
        Font2.Init("font1", "More Game",cfg);

        ImageText Font3 = stage.GetInstantiateObject("Font") as ImageText;
        HelpTxt.addChild(Font3,true);
        cfg = new Hashtable();
        cfg.Add("offY",-14f);
        cfg.Add("fontWidth",18f);
        cfg.Add("sortLayer","GroundLayer");
        cfg.Add("sortId",3);
        cfg.Add("align",ImageText.alignCenter);
        Font3.Init("font1", "Help",cfg);

        ImageText Font4 = stage.GetInstantiateObject("Font") as ImageText;
        HighTxt.addChild(Font4,true);
        cfg = new Hashtable();
        cfg.Add("offY",-14f);
        cfg.Add("fontWidth",18f);
        cfg.Add("sortLayer","GroundLayer");
        cfg.Add("sortId",3);
        cfg.Add("align",ImageText.alignCenter);
        Font4.Init("font1", "HighScore",cfg);
    }

    public void OnShow(Hashtable Para)
    {

        // The init flag makes sure listeners are added only once, even when the page is shown
        // again.
        if (!init)
        {

            PageName = "MenuPage";

            init = true;
            base.OnShow(Para);
            FeedBackBtn.addEventListener(MouseEvent.MOUSE_UP, FeedBackHandle);
            SoundBtn.addEventListener(MouseEvent.MOUSE_UP, SoundBtnHandle);
            RankBtn.addEventListener(MouseEvent.MOUSE_UP, RankHandle);
            
            PlayButton.addEventListener(MouseEvent.MOUSE_UP, PlayHandle);
            MoreButton.addEventListener(MouseEvent.MOUSE_UP, MoreHandle);
            HelpButton.addEventListener(MouseEvent.MOUSE_UP, HelpHandle);
            HighButton.addEventListener(MouseEvent.MOUSE_UP, HighHandle);
            
            // Random.Range with ints excludes the upper bound, so the index is 0 to 9. Values 0 to
            // 3 show the rating popup (4 in 10). Values 4 to 9 show showTuijianApp.
            int index = Random.Range(0,10);
            if(index < 4){
                root.ShowPopUpRate(false);
            }else{
                root.showTuijianApp(false);
            }

            stage.FlowAdsObject.ShowFlowAds(70,50);

        }
    }

    public void SoundBtnHandle(){
        Sound.PlaySound(GameConfig.ButtonClip,1);
        // Flips the shared sound flag first and then redraws the X marker from it, so the two stay
        // in step.
        GameData.getInstance().sound = !GameData.getInstance().sound;
        SoundX.SetActive(!GameData.getInstance().sound);
        SoundSelectHandle();
    }

    public void RankHandle(){
        Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
        GameData.getInstance().ShowLeaderBoard();
    }

    public void MoreHandle(){
        Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
        GameData.getInstance().ShowMoreGame();
    }

    public void PlayHandle(){
        Sound.PlaySound(GameConfig.ButtonClip,1,0,0);
        stage.GoToPage(GameConfig.LEVEL_INDEX,null);
    }

    public void HelpHandle(){
        // Help plays the click at 0.3 volume, unlike the other buttons.
        Sound.PlaySound(GameConfig.ButtonClip,0.3f,0,0);
        stage.GoToPage(GameConfig.HELP_INDEX,null);
    }

    public void HighHandle(){
        Sound.PlaySound(GameConfig.ButtonClip);
        stage.GoToPage(GameConfig.HIGH_INDEX,null);
    }

    /// <summary>
    /// Listeners are cleared before the base teardown, and then the GameObject is destroyed.
    /// </summary>
    public void Dispose()
    {

        clearEvents();
        base.Dispose();
        Destroy(gameObject);
    }
    /// <summary>
    /// Unity calls this on destruction. The deleted check skips Dispose when teardown has already
    /// happened.
    /// </summary>
    void OnDestroy()
    {
        if (!deleted)
        {
            Dispose();
        }
    }


}
