// Stand-in for the GameSparks SDK: the backend itself, in process, keeping its state in GameSparks.json beside the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using GameSparks.Api.Messages;

namespace GameSparks.Core
{
	/// <summary>
	/// State file: {"device": id, "players": {userId: {"device", "userName", "password", "displayName", "scores": {board: n}, "save"}}}.
	/// One device per state file; who is signed in is kept per process only.
	/// </summary>
	internal static class GSBackend
	{
		static string signedDevice;
		static string signedUser;

		static string FilePath { get { return Path.Combine(Path.GetDirectoryName(PlayerPrefs.FilePath), "GameSparks.json"); } }

		static JObject Load()
		{
			var state = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
			if (state["device"] == null)
			{
				state["device"] = Guid.NewGuid().ToString("N");
				Save(state);
			}
			if (state["players"] == null)
			{
				state["players"] = new JObject();
			}
			return state;
		}

		static void Save(JObject state)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, state.ToString());
		}

		static JObject Error(string name, string message)
		{
			return new JObject { ["error"] = new JObject { [name] = message } };
		}

		static JObject SignIn(JObject state, string userId, bool newPlayer)
		{
			signedDevice = (string)state["device"];
			signedUser = userId;
			return new JObject { ["newPlayer"] = newPlayer, ["userId"] = userId };
		}

		static JObject SignedPlayer(JObject state)
		{
			return signedUser != null && signedDevice == (string)state["device"] ? state["players"][signedUser] as JObject : null;
		}

		public static JObject DeviceAuthentication()
		{
			var state = Load();
			var players = (JObject)state["players"];
			var found = players.Properties().FirstOrDefault(p => (string)p.Value["device"] == (string)state["device"]);
			if (found != null)
			{
				return SignIn(state, found.Name, false);
			}
			string userId = Guid.NewGuid().ToString("N");
			players[userId] = new JObject { ["device"] = state["device"], ["scores"] = new JObject() };
			Save(state);
			return SignIn(state, userId, true);
		}

		public static JObject Authentication(string userName, string password)
		{
			var state = Load();
			var found = ((JObject)state["players"]).Properties().FirstOrDefault(p => userName != null
				&& (string)p.Value["userName"] == userName && (string)p.Value["password"] == password);
			return found == null ? Error("DETAILS", "UNRECOGNISED") : SignIn(state, found.Name, false);
		}

		public static JObject ChangeUserDetails(string displayName)
		{
			var state = Load();
			var player = SignedPlayer(state);
			if (player == null)
			{
				return Error("authentication", "NOTAUTHORIZED");
			}
			player["displayName"] = displayName;
			Save(state);
			return new JObject();
		}

		public static JObject LogEvent(string eventKey, JObject attributes)
		{
			var state = Load();
			var player = SignedPlayer(state);
			if (player == null)
			{
				return Error("authentication", "NOTAUTHORIZED");
			}
			switch (eventKey)
			{
				case "EVENT_POST_SCORE":
				case "EVENT_POST_SCORE_LAST_RUN":
					var score = attributes["SCORE"];
					if (score == null)
					{
						return Error("SCORE", "REQUIRED");
					}
					bool world = eventKey == "EVENT_POST_SCORE";
					string board = world ? "LEADERBOARD_WORLD" : "LEADERBOARD_LAST_RUN";
					var scores = player["scores"] as JObject ?? (JObject)(player["scores"] = new JObject());
					bool newBest = world && (scores[board] == null || (long)score > (long)scores[board]);
					if (newBest || !world)
					{
						scores[board] = (long)score;
						Save(state);
					}
					if (newBest)
					{
						// This is raised synchronously, before LogEvent returns, unlike
						// GameSparks, which pushes such messages from its server later.
						NewHighScoreMessage.Raise(board);
					}
					return new JObject();
				case "EVENT_SAVE":
					if (attributes["JSON_DATA"] == null)
					{
						return Error("JSON_DATA", "REQUIRED");
					}
					player["save"] = (string)attributes["JSON_DATA"];
					Save(state);
					return new JObject();
				default:
					return Error("eventKey", "INVALID");
			}
		}

		/// <summary>Per board: the player's entry with rank = 1 + players scoring higher, or an empty list.</summary>
		public static JObject LeaderboardsEntries(List<string> boards)
		{
			var state = Load();
			var player = SignedPlayer(state);
			if (player == null)
			{
				return Error("authentication", "NOTAUTHORIZED");
			}
			var players = ((JObject)state["players"]).Properties().Select(p => p.Value);
			var result = new JObject();
			foreach (string board in boards ?? new List<string>())
			{
				var mine = player["scores"]?[board];
				result[board] = mine == null ? new JArray() : new JArray(new JObject
				{
					["rank"] = 1 + players.Count(p => p["scores"]?[board] != null && (long)p["scores"][board] > (long)mine),
					["userId"] = signedUser,
					["SCORE"] = mine
				});
			}
			return result;
		}
	}
}
