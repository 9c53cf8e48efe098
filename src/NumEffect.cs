/*
 * Base score effect holding a score and a GameScoreScript target. init stores both, and ShowScore
 * pushes the score to the target. Change and reInit(int) do nothing at this level. OnDestroy
 * routes through Dispose only while the object is not yet deleted.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

public class NumEffect : DisplayObject
{
	
	protected int score;
	protected GameScoreScript Target;
	public string Name = "NumEffect";
	public NumEffect()
	{
		
	}
	
	public void reInit()
	{
		score = 0;
	}
	
	public void init(GameScoreScript Target,int score,Hashtable Value)
	{
		this.Target= Target;
		this.score = score;
	}

	public void Change(Hashtable Value)
	{
		
	}
	
	public void reInit(int initScore)
	{
		
	}
	
	public void ShowScore()
	{
		// Target must have been set by init first.
		Target.setNumber(score);
	}
	
	public void Dispose()
	{
		base.Dispose();
		Destroy(gameObject);
	}
	
	private void OnDestroy()
	{
		if(!deleted)
		{
			Dispose();
		}
	}
}
