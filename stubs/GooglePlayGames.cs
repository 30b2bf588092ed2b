// Stand-in for the Play Games sign-in and leaderboard plug-in: a local user that signs in when asked,
// unless a run sets it to refuse, and boards that keep their best scores.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesLocalUser
	{
		public bool authenticated { get; private set; }
		public bool refusesSignIn;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !refusesSignIn;
			callback(authenticated);
		}
	}

	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public static bool DebugLogEnabled;
		public readonly PlayGamesLocalUser localUser = new();
		public readonly Dictionary<string, long> bestScores = new();

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

		public static void Activate() => Social.Active = Instance;

		// Keeps the best score of the board; fails while signed out.
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (localUser.authenticated && (!bestScores.TryGetValue(board, out var best) || score > best))
			{
				bestScores[board] = score;
			}
			callback(localUser.authenticated);
		}

		public void ShowLeaderboardUI(string leaderboardId) => Console.WriteLine($"Leaderboard {leaderboardId}: best score {bestScores.GetValueOrDefault(leaderboardId)}");
	}
}
