// Stand-in for the Unity 4.x engine: Social (Game Center) and UnityEngine.SocialPlatforms; it logs and answers at once.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		string id { get; }
	}

	public interface IScore
	{
		long value { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		void SetUserFilter(string[] userIDs);
		void LoadScores(Action<bool> callback);
		IScore localUserScore { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public string id { get { return "local"; } }
			public void Authenticate(Action<bool> callback)
			{
				EngineHost.Log("gamecenter: authenticate");
				callback(true);
			}
		}

		class Score : IScore
		{
			public long value { get; set; }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore localUserScore { get; private set; }
			/// <summary>
			/// The user filter is ignored in this stub, whereas Unity's leaderboard limits the
			/// loaded scores to the given user IDs.
			/// </summary>
			public void SetUserFilter(string[] userIDs) { }
			public void LoadScores(Action<bool> callback)
			{
				long best;
				bestScores.TryGetValue(id, out best);
				localUserScore = new Score { value = best };
				callback(true);
			}
		}

		// The best score reported per board, as the service keeps it.
		static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			EngineHost.Log("gamecenter: report " + score + " " + board);
			long best;
			if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
			callback(true);
		}

		public static void ShowLeaderboardUI() { EngineHost.Log("gamecenter: leaderboard"); }

		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
	}
}
