/*
 * Wraps a Unity social-platform leaderboard. SetId and SetUserFilter configure it, and LoadScores
 * requests scores asynchronously. On success, the callback copies the local user's score into the
 * GameData high-score slot chosen by Index.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class FISHILeaderboard
{
	private ILeaderboard m_Leaderboard;
	
	private int index;
	public FISHILeaderboard (ILeaderboard m_Leaderboard)
	{
		this.m_Leaderboard = m_Leaderboard;
	}
	
	public int Index
	{
		get{return index;}
		set{index = value;}
	}
	
	public void SetId(string Id)
	{
		m_Leaderboard.id = Id;
	}
	
	public void SetUserFilter(string[] User)
	{
		m_Leaderboard.SetUserFilter(User);
	}
	
	public void LoadScores()
	{
		m_Leaderboard.LoadScores( OnHiScoresLoaded);
	}
	
	private void OnHiScoresLoaded(bool success)
    {
        if (success)
        {
            int _Score = (int)m_Leaderboard.localUserScore.value;
            // Index is read when the callback runs, not when LoadScores is called. Only a higher
            // score replaces the cached entry, but saveHighScore is called with the loaded score
            // after every successful load.
            if (_Score > (int)GameData.getInstance().SubmitHighScore[index])
            {
				GameData.getInstance().SubmitHighScore[index] = _Score;
            }
			GameData.getInstance().saveHighScore(index,_Score,false);
        }
    }
}
