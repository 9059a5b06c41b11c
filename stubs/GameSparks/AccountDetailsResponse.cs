// Stand-in for the GameSparks SDK: the answer to an account details request.
using Newtonsoft.Json.Linq;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class AccountDetailsResponse : GSResponse
	{
		internal AccountDetailsResponse(JObject json) : base(json)
		{
		}
	}
}
