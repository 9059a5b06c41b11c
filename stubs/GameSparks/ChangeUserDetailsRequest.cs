// Stand-in for the GameSparks SDK: a change of the signed-in player's details (the display name), answered at once by the in-process backend.
using System;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class ChangeUserDetailsRequest
	{
		string displayName;

		public ChangeUserDetailsRequest SetDisplayName(string displayName)
		{
			this.displayName = displayName;
			return this;
		}

		public void Send(Action<ChangeUserDetailsResponse> callback)
		{
			var response = new ChangeUserDetailsResponse(GSBackend.ChangeUserDetails(displayName));
			if (callback != null)
			{
				callback(response);
			}
		}
	}
}
