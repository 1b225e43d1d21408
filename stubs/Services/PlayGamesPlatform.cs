// Stand-in for Google Play Games' PlayGamesPlatform: a local social platform (see Local) that becomes
// Social.Active on Activate, with a default leaderboard and, when enabled, a file-backed saved-game client.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;

		readonly ISavedGameClient savedGame;
		string defaultLeaderboard;

		public static bool DebugLogEnabled { get; set; }

		PlayGamesPlatform(PlayGamesClientConfiguration config)
		{
			if (config.EnableSavedGames)
			{
				savedGame = new LocalSavedGameClient();
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			if (instance == null)
			{
				instance = new PlayGamesPlatform(config);
			}
		}

		public static PlayGamesPlatform Activate()
		{
			InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
			Social.Active = instance;
			return instance;
		}

		public ISavedGameClient SavedGame
		{
			get { return savedGame; }
		}

		public void SetDefaultLeaderboardForUI(string leaderboardId)
		{
			defaultLeaderboard = leaderboardId;
		}

		// With a default leaderboard set, only that one is shown.
		public override void ShowLeaderboardUI()
		{
			long score;
			if (defaultLeaderboard == null)
			{
				base.ShowLeaderboardUI();
			}
			else if (scores.TryGetValue(defaultLeaderboard, out score))
			{
				Console.WriteLine("Leaderboard " + defaultLeaderboard + ": " + score);
			}
			else
			{
				Console.WriteLine("Leaderboard " + defaultLeaderboard + ": no score");
			}
		}
	}
}
