// Stand-in for the GameSparks SDK: the answer to a sign-in.
using Newtonsoft.Json.Linq;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class AuthenticationResponse : GSResponse
	{
		internal AuthenticationResponse(JObject json) : base(json)
		{
		}

		public bool? NewPlayer { get { return (bool?)json["newPlayer"]; } }

		public string UserId { get { return (string)json["userId"]; } }
	}
}
