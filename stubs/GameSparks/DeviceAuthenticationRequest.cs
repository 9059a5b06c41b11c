// Stand-in for the GameSparks SDK: sign-in by this device, answered at once by the in-process backend.
using System;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class DeviceAuthenticationRequest
	{
		public void Send(Action<AuthenticationResponse> callback)
		{
			var response = new AuthenticationResponse(GSBackend.DeviceAuthentication());
			if (callback != null)
			{
				callback(response);
			}
		}
	}
}
