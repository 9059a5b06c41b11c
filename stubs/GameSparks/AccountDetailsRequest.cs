// Stand-in for the GameSparks SDK: the signed-in player's account details, answered at once by the in-process backend.
using System;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class AccountDetailsRequest
	{
		public void Send(Action<AccountDetailsResponse> callback)
		{
			var response = new AccountDetailsResponse(GSBackend.AccountDetails());
			if (callback != null)
			{
				callback(response);
			}
		}
	}
}
