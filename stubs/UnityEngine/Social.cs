// Stand-in for the Unity engine: Social; sign-in succeeds, scores and the leaderboard are printed.
using System;

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser user = new LocalUser();

		public static LocalUser localUser {
			get { return user; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("Social: report score " + score + " to " + board);
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("Social: show leaderboard");
		}

		public sealed class LocalUser
		{
			bool signedIn;

			public bool authenticated {
				get { return signedIn; }
			}

			public void Authenticate(Action<bool> callback)
			{
				// Always succeeds at once here; Unity's result depends on the platform service.
				signedIn = true;
				Console.WriteLine("Social: signed in");
				callback(true);
			}
		}
	}
}
