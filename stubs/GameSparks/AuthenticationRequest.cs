// Stand-in for the GameSparks SDK: sign-in by user name and password, answered at once by the in-process backend.
using System;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class AuthenticationRequest
	{
		string userName;
		string password;

		public AuthenticationRequest SetUserName(string userName)
		{
			this.userName = userName;
			return this;
		}

		public AuthenticationRequest SetPassword(string password)
		{
			this.password = password;
			return this;
		}

		public void Send(Action<AuthenticationResponse> callback)
		{
			var response = new AuthenticationResponse(GSBackend.Authentication(userName, password));
			if (callback != null)
			{
				callback(response);
			}
		}
	}
}
