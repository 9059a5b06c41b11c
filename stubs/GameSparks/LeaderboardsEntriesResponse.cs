// Stand-in for the GameSparks SDK: the answer to a leaderboard entries request (one property per board).
using Newtonsoft.Json.Linq;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class LeaderboardsEntriesResponse : GSResponse
	{
		internal LeaderboardsEntriesResponse(JObject json) : base(json)
		{
		}
	}
}
