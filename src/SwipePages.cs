/*
 * Shows pages one at a time with prev and next buttons. Init creates roadParent and builds page 1.
 * Each flip adds a container holding an instance of the matching pagesLink prefab one design width
 * to the side, then tweens roadParent one width the other way in 0.5 s. ChangePageComplete
 * disposes the old container and zeroes both offsets, leaving the new page at the origin and
 * unlocking input.
 */
using System;
using Welrotec.Core.Display;
using UnityEngine;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;

public class SwipePages : AdapteInterface
{

    public SwipeOne[] pagesLink;
	public SimpleButton flipPrev;
	public SimpleButton flipNext;
    private int totalPage;
	/// <summary>
	/// False until the first ChangePageComplete and during each slide, so button presses are
	/// ignored while a page moves.
	/// </summary>
	private bool flipReady;
    /// <summary>
    /// Starts at 1; the prefab shown is pagesLink[curPageNum - 1].
    /// </summary>
    private int curPageNum = 1;
	private bool prevEnable = true;
	private bool nextEnable=true;

	DisplayObjectContainer roadParent;
    DisplayObjectContainer beforepageObject;
    DisplayObjectContainer curentpageObject;

    public SwipePages()
    {
    }


    /**
     * Call Back Function While the SwipePages be started
     */
    void Start()
    {
        Adaptation();
    }

    /**
     * Screen Adapte
    */
    public void Adaptation()
    {
        base.Adaptation();
    }

    /**
     * Init the SwipePages
     */
    public void Init()
    {
		// pagesLink needs at least one entry, because the first flip instantiates pagesLink[0].
		totalPage = pagesLink.Length;
        roadParent = stage.GetObject().AddComponent<DisplayObjectContainer>();
        addChild(roadParent, true);
        roadParent.name = "roadParent";

		flipPrev.gameObject.SetActive (true);
		flipNext.gameObject.SetActive (true);
        flipPage("init");
		flipPrev.addEventListener (MouseEvent.MOUSE_UP, PrevPageHandle);
		flipNext.addEventListener( MouseEvent.MOUSE_UP, NextPageHandle);
    }
	public void PrevPageHandle(){
		stage.Sound.PlaySound (GameConfig.ButtonClip, 0.5f, 0f, 0f);
		PrevPage ();
	}
	public void NextPageHandle(){
		print ("NextPageHandle");
		stage.Sound.PlaySound (GameConfig.ButtonClip, 0.5f, 0f, 0f);
		NextPage ();
	}
    public void NextPage()
    {
        if (flipReady && nextEnable)
        {
            print("NextPage");
            flipPage("next");
        }
    }
    public void PrevPage()
    {
        if (flipReady && prevEnable)
        {
            flipPage("prev");
        }
    }


    private void flipPage(string type)
    {
        flipReady = false;
        // The outgoing container stays until the tween ends, so both pages are visible while
        // sliding.
        beforepageObject = curentpageObject;
        curentpageObject = null;
        curentpageObject = stage.GetObject().AddComponent<DisplayObjectContainer>();
        roadParent.addChild(curentpageObject, true);
       

        if (type.Equals("init"))
        {
            
            curPageNum=1;
        }
        else if (type.Equals("next"))
        {
            curPageNum ++;
            curentpageObject.x = CoordinateSystem.Flash_DesignWidth;
        }
        else if (type.Equals("prev"))
        {
            curPageNum --;
            curentpageObject.x = -CoordinateSystem.Flash_DesignWidth;
        }

		// With 3 pages: page 1 hides prev, page 2 shows both, page 3 hides next; with one page
		// both buttons are hidden.
		prevEnable = curPageNum >1;
		nextEnable = curPageNum < totalPage;
        SwipeOne curSwipeOne = UnityEngine.Object.Instantiate(pagesLink[curPageNum-1]) as SwipeOne;
        curentpageObject.addChild(curSwipeOne,true);
        ReflectionHolder.doReflection(null, curSwipeOne, null, "Init");

        flipPrev.gameObject.SetActive(prevEnable);
        flipNext.gameObject.SetActive(nextEnable);
        if (type.Equals("init"))
        {
            ChangePageComplete();
        }
        else if (type.Equals("next"))
        {
            // Moving roadParent to -width brings the new page, placed at +width, to x 0 on screen.
            uTween.MoveTo(roadParent, uTween.Hash("x", -CoordinateSystem.Flash_DesignWidth, "time", 0.5f,
                                "oncomplete", "ChangePageComplete",
                                "oncompletetarget", this.gameObject));
        }
        else if (type.Equals("prev"))
        {
            uTween.MoveTo(roadParent, iTween.Hash("x", CoordinateSystem.Flash_DesignWidth, "time", 0.5f,
                                "oncompletetarget", this.gameObject,
                                "oncomplete", "ChangePageComplete"));
        }
       
    
       

    }

    public void ChangePageComplete()
    {
        if (beforepageObject != null)
        {
            beforepageObject.Dispose();
            beforepageObject = null;
        }

        // After a next flip roadParent is at -W and the new page at +W, summing to 0; zeroing both
        // keeps the page in place so the next flip starts from clean offsets.
        roadParent.x = 0;
        roadParent.y = 0;
        curentpageObject.x = 0;
        curentpageObject.y = 0;
        flipReady = true;
    }
   
    public void Dispose()
    {
        base.Dispose();
        UnityEngine.Object.Destroy(this.gameObject);
    }
    private void OnDestroy()
    {
        // Destroying the GameObject by other means still runs Dispose unless it already ran.
        if (!deleted)
        {
            Dispose();
        }
    }
}
