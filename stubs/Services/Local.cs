// Stand-in for UnityEngine.SocialPlatforms.Local, the on-device social platform: Authenticate signs a local
// player in; reported scores and achievement progress are kept (while signed in) and printed by the Show*UI calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform
	{
		// Last reported score per leaderboard id and progress (0-100) per achievement id.
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		readonly LocalUser user = new LocalUser();

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				scores[board] = score;
			}
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				achievements[achievementID] = progress;
			}
			callback(user.authenticated);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements:");
			foreach (KeyValuePair<string, double> a in achievements)
			{
				Console.WriteLine("  " + a.Key + " " + a.Value + "%");
			}
		}

		public virtual void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboards:");
			foreach (KeyValuePair<string, long> s in scores)
			{
				Console.WriteLine("  " + s.Key + " " + s.Value);
			}
		}
	}
}
