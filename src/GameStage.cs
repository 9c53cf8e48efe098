/*
 * A Stage subclass whose Unity Start callback runs the inherited Init.
 */
using Welrotec.Core.Display;
using UnityEngine;

public class GameStage : Stage
{
    public GameStage()
    {
	}
	
	void Start () {
        Init();
	}
}
