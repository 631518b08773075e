// Stand-in for the Google Play Games plug-in's platform (a sign-in and game-services stand-in):
// sign-in succeeds as the user named by the setting PLAY_GAMES_USER and fails when it is unset;
// scores and achievement progress are kept per id, and the leaderboard and achievement screens
// print them; saved games are kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform _instance;

		private readonly PlayGamesLocalUser _user = new PlayGamesLocalUser();
		private readonly SortedDictionary<string, long> _scores = new SortedDictionary<string, long>();
		private readonly SortedDictionary<string, double> _progress = new SortedDictionary<string, double>();
		private readonly SavedGameClient _savedGame;

		private PlayGamesPlatform()
		{
			_savedGame = new SavedGameClient(_user);
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (_instance == null)
					_instance = new PlayGamesPlatform();
				return _instance;
			}
		}

		/// <summary>Makes Play Games the active social platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return _user; } }

		public SavedGameClient SavedGame { get { return _savedGame; } }

		public void SignOut()
		{
			_user.authenticated = false;
			_user.id = string.Empty;
			Debug.Log("[PlayGames] signed out");
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (_user.authenticated)
			{
				_progress[achievementID] = progress;
				Debug.Log("[PlayGames] achievement " + achievementID + " progress " + progress);
			}
			callback(_user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (_user.authenticated)
			{
				_scores[board] = score;
				Debug.Log("[PlayGames] score " + score + " to " + board);
			}
			callback(_user.authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("[PlayGames] leaderboards:" + (_scores.Count == 0 ? " none" : string.Empty));
			foreach (KeyValuePair<string, long> pair in _scores)
				Debug.Log("[PlayGames]   " + pair.Key + ": " + pair.Value);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[PlayGames] achievements:" + (_progress.Count == 0 ? " none" : string.Empty));
			foreach (KeyValuePair<string, double> pair in _progress)
				Debug.Log("[PlayGames]   " + pair.Key + ": " + pair.Value);
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		public string id { get; internal set; } = string.Empty;

		public void Authenticate(Action<bool> callback)
		{
			string user = Environment.GetEnvironmentVariable("PLAY_GAMES_USER");
			authenticated = !string.IsNullOrEmpty(user);
			id = authenticated ? user : string.Empty;
			Debug.Log(authenticated ? "[PlayGames] signed in as " + user : "[PlayGames] sign-in failed");
			callback(authenticated);
		}
	}
}
