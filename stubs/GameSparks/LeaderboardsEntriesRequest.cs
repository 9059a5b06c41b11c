// Stand-in for the GameSparks SDK: the signed-in player's entries on some leaderboards, answered at once by the in-process backend.
using System;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LeaderboardsEntriesRequest
	{
		List<string> leaderboards;

		public LeaderboardsEntriesRequest SetLeaderboards(List<string> leaderboards)
		{
			this.leaderboards = leaderboards;
			return this;
		}

		public void Send(Action<LeaderboardsEntriesResponse> callback)
		{
			var response = new LeaderboardsEntriesResponse(GSBackend.LeaderboardsEntries(leaderboards));
			if (callback != null)
			{
				callback(response);
			}
		}
	}
}
