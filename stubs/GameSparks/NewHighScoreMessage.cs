// Stand-in for the GameSparks SDK: the message the backend sends when a post beats the player's best on a leaderboard.
using System;

namespace GameSparks.Api.Messages
{
	public class NewHighScoreMessage
	{
		public static event Action<NewHighScoreMessage> Listener;

		public string LeaderboardName { get; private set; }

		internal static void Raise(string leaderboardName)
		{
			var listener = Listener;
			if (listener != null)
			{
				listener(new NewHighScoreMessage { LeaderboardName = leaderboardName });
			}
		}
	}
}
