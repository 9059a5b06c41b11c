// Stand-in for the GameSparks SDK: an event with attributes, answered at once by the in-process backend.
using System;
using Newtonsoft.Json.Linq;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest
	{
		string eventKey;
		readonly JObject attributes = new JObject();

		public LogEventRequest SetEventKey(string eventKey)
		{
			this.eventKey = eventKey;
			return this;
		}

		public LogEventRequest SetEventAttribute(string name, long value)
		{
			attributes[name] = value;
			return this;
		}

		public LogEventRequest SetEventAttribute(string name, string value)
		{
			attributes[name] = value;
			return this;
		}

		public void Send(Action<LogEventResponse> callback)
		{
			// The callback runs before Send returns, unlike GameSparks, which calls it later, once
			// the server replies.
			var response = new LogEventResponse(GSBackend.LogEvent(eventKey, attributes));
			if (callback != null)
			{
				callback(response);
			}
		}
	}
}
