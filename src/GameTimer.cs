/*
 * Draws a time bar by clipping it with a 414-wide rectangular mask whose width eases each frame
 * toward the fraction last passed to ChangeTimer.
 */
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

public class GameTimer : DisplayObject {
	
  public DisplayObject timebar;
  
  private const int maskWidth = 414; 

  private float prevPer;
  private float currPer = 1;

  public void Init(){
	timebar.mask.type = SpriteMask.Type.Rectangle;
	timebar.mask.size2 = new Vector2(maskWidth, 28);
	timebar.mask.pivot = new Vector2(0, 0.5f);
	
	addEventListener(Welrotec.Core.Events.Event.ENTER_FRAME, update);
  }

  public void update(){
  	// Each frame covers 10% of the remaining gap, so going from 0 toward 1 the mask is 41.4 wide,
  	// then 78.66.
  	prevPer = prevPer+(currPer-prevPer)*0.1f;
    if(prevPer > 1){ prevPer = 1; }
  	else if(prevPer < 0){ prevPer = 0; }

    timebar.mask.size2 = new Vector2(maskWidth*prevPer, 28);
  }
  
  public void ChangeTimer(float per){
    currPer = per;
  }
}
