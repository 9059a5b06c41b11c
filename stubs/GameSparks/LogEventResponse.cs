// Stand-in for the GameSparks SDK: the answer to an event.
using Newtonsoft.Json.Linq;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class LogEventResponse : GSResponse
	{
		internal LogEventResponse(JObject json) : base(json)
		{
		}
	}
}
