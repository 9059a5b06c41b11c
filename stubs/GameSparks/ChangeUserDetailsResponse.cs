// Stand-in for the GameSparks SDK: the answer to a change of user details.
using Newtonsoft.Json.Linq;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class ChangeUserDetailsResponse : GSResponse
	{
		internal ChangeUserDetailsResponse(JObject json) : base(json)
		{
		}
	}
}
