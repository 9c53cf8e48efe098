using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

/// <summary>
/// Game Center (iOS): signs in through Social, reports and shows the leaderboards, and on sign-in
/// loads the player's own scores back into SubmitHighScore / the high score (FISHILeaderboard).
/// </summary>
public class GameCenter : MonoBehaviour
{
	void Start ()
	{
		Social.localUser.Authenticate (OnAuthenticated);
	}

	private void OnAuthenticated (bool success)
	{
		if (GameData.IsDebug) {
			print ("GameCenter Authenticate=" + success);
		}
		if (!success) {
			return;
		}
		ArrayList ids = GameData.getInstance ().leaderboardID;
		for (int i = 0; i < ids.Count; i++) {
			FISHILeaderboard board = new FISHILeaderboard (Social.CreateLeaderboard ());
			board.Index = i;
			board.SetId ((string)ids [i]);
			board.SetUserFilter (new string[] { Social.localUser.id });
			board.LoadScores ();
		}
	}

	public void SubmitScore (int score, int index)
	{
		Social.ReportScore (score, (string)GameData.getInstance ().leaderboardID [index], OnReported);
	}

	private void OnReported (bool success)
	{
		if (GameData.IsDebug) {
			print ("GameCenter ReportScore=" + success);
		}
	}

	public void ShowLeaderboard ()
	{
		Social.ShowLeaderboardUI ();
	}
}
