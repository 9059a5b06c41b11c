/*
 * Wraps GameSparks backend calls in a persistent singleton whose state is all static. On start it
 * waits for the SDK and local game data, authenticates by device, and fetches ranks for a
 * returning player. A score is posted as two log events, and each successful response raises a
 * shared counter. Only once both posts have succeeded does Request_GetRank send one entries
 * request; its handler reads the player's rank from each leaderboard and fires GetRank_CallBack.
 * Cloud save and load also use log events, and a load can push an unconfirmed display name, which
 * then saves locally and to the cloud.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameSparks;
using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;
using System;

public class GameSparksManager : SingletonPersistent<GameSparksManager>
{

	/// <summary>
	/// Leaderboard short codes queried together by Request_GetRank; they double as the JSON keys
	/// read in OnGetRankResponse.
	/// </summary>
	public static List<string> list_leaderboard = new List<string>();
	public static bool? isNewUser = false;
	/// <summary>
	/// -1 means the rank is not known yet; PostScore resets both ranks to -1 before posting.
	/// </summary>
	public static int rank_world=-1;
	public static int rank_last=-1;
	/// <summary>
	/// Becomes true when user loading is over either way: offline at start, after authentication,
	/// or on any cloud load response, success or error.
	/// </summary>
	public static bool isLoadDataUser = false;

	public static System.Action GetRank_CallBack;


	/// <summary>
	/// Successful score posts since the last PostScore; Request_GetRank only fires at 2, after both
	/// posts succeed, then resets it to 0.
	/// </summary>
	static int countScorePosted = 0;
	void Start(){

		GameSparks.Api.Messages.NewHighScoreMessage.Listener += HighScoreMessageHandler;
		list_leaderboard.Clear();
		list_leaderboard.Add("LEADERBOARD_WORLD");
		list_leaderboard.Add("LEADERBOARD_LAST_RUN");

		// Offline, no authentication is tried, and the flag is set so code waiting on user data is
		// not left waiting.
		if(MyUtils.CheckInternet()){
			StartCoroutine(Authentication());
		}else{
			isLoadDataUser = true;
		}
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.C)){
			StartCoroutine(Authentication());
		}
	}

	void concac(){

	}


	/// <summary>
	/// Waits each frame until the GameSparks SDK is available and GameData has loaded, then sends a
	/// device authentication request.
	/// </summary>
	IEnumerator Authentication(){

		// wait connect
		while(!GS.Available || !GameData.isLoad){
			yield return new WaitForEndOfFrame();
		}

		// start login device
		Debug.Log("Send DeviceAuthenticationRequest");
		new DeviceAuthenticationRequest()
			.Send((response) => {
				Debug.Log("Response DeviceAuthenticationRequest received");
				// NewPlayer is nullable; a null value fails the == false test and takes the
				// new-player branch, so no rank fetch is made.
				isNewUser = response.NewPlayer;

				if(isNewUser == false){
					isLoadDataUser = true;
					// force skips the post counter, since no score has been posted at this point.
					Request_GetRank(true);
				}else {
					isLoadDataUser = true;
				}
		});
	}

	static void OnPostScoreLastRunResponse(GameSparks.Api.Responses.LogEventResponse response){
		if (!response.HasErrors)
		{
			Debug.Log("-->response EVENT_POST_SCORE_LAST_RUN:" + response.JSONString);
			// A failed post never raises the counter, so that round's rank refresh never happens.
			countScorePosted++;
			Request_GetRank();
		}
		else
		{
			Debug.Log("Error Posting Score...");
			Debug.Log("response:" + response.Errors.JSON);
		}
	}


	static void OnPostScoreWorldResponse(GameSparks.Api.Responses.LogEventResponse response){
		if (!response.HasErrors)
		{
			Debug.Log("-->response EVENT_POST_SCORE..." + response.JSONString);
			countScorePosted++;
			Request_GetRank();
		}
		else
		{
			Debug.Log("Error Posting Score...");
			Debug.Log("response:" + response.Errors.JSON);
		}
	}


	// ====================================================== //

	public static void PostScore(int score)
	{
		// The two responses can arrive in either order; the counter only needs to reach 2.
		countScorePosted = 0;
		rank_world = -1;
		rank_last = -1;

		Request_PostScoreLastRun(score);
		Request_PostScoreWorld(score);
	}

	public static void Request_PostScoreLastRun(int score){
		new LogEventRequest().SetEventKey("EVENT_POST_SCORE_LAST_RUN")
			.SetEventAttribute("SCORE", score)
				.Send(new Action<LogEventResponse>(OnPostScoreLastRunResponse));
	}

	public static void Request_PostScoreWorld(int score){
		new LogEventRequest().SetEventKey("EVENT_POST_SCORE")
			.SetEventAttribute("SCORE", score)
			.Send(new Action<LogEventResponse>(OnPostScoreWorldResponse));
	}

	// ====================================================== //

	public static void Request_GetRank(bool force = false)
	{
		// The counter is reset here so a single later success cannot trigger another fetch.
		if(countScorePosted == 2 || force){
			countScorePosted = 0;
			new LeaderboardsEntriesRequest().SetLeaderboards(list_leaderboard)
							.Send(new System.Action<LeaderboardsEntriesResponse>(OnGetRankResponse));
		}


	}
	static void OnGetRankResponse(GameSparks.Api.Responses.LeaderboardsEntriesResponse response){

		if (!response.HasErrors)
		{
			Debug.Log("response LeaderboardsEntriesRequest..." + response.JSONString);
			var json = SimpleJSON.JSON.Parse(response.JSONString);

			// Takes the rank from the first entry in each leaderboard's array in the raw response
			// JSON.
			rank_last = json["LEADERBOARD_LAST_RUN"][0]["rank"].AsInt;
			rank_world = json["LEADERBOARD_WORLD"][0]["rank"].AsInt;

			// Fires only on success, after both ranks are updated.
			if(GetRank_CallBack!=null){
				GetRank_CallBack();
			}
		}
		else
		{
			Debug.Log("Error Retrieving Leaderboard Data...");
		}
	}

	// ====================================================== //

	public static void Request_changename(string nameTo){
		new ChangeUserDetailsRequest().SetDisplayName(nameTo).Send((response) => {
			if (!response.HasErrors) {
				Debug.Log("response ChangeUserDetailsRequest succeeded");
				// Records that the name reached the server so OnLoadFromCloudResponse will not
				// resend it; saving both ways keeps the flag.
				GameData.userData.isInputNameSaveToClould = true;
				GameData.Save();
				GameData.SaveToCloud();
			} else {
				Debug.Log("Error Retrieving Leaderboard Data...");
			}

		 });
	}


	// ====================================================== //

	public static void Request_SaveToCloud(string jsonData){
		// The whole user-data JSON travels as a single event attribute.
		new LogEventRequest().SetEventKey("EVENT_SAVE")
			.SetEventAttribute("JSON_DATA", jsonData)
				.Send(new Action<LogEventResponse>(OnSaveToCloudResponse));
	}
	static void OnSaveToCloudResponse(GameSparks.Api.Responses.LogEventResponse response){
		if (!response.HasErrors)
		{
			Debug.Log("-->response EVENT_SAVE..." + response.JSONString);

		}
		else
		{
			Debug.Log("Error EVENT_SAVE...");
			Debug.Log("response:" + response.Errors.JSON);
		}
	}

	// ====================================================== //

	public static void Request_LoadFromCloud(){
			new LogEventRequest().SetEventKey("EVENT_LOAD")
				.Send(new Action<LogEventResponse>(OnLoadFromCloudResponse));
	}

	static void OnLoadFromCloudResponse(GameSparks.Api.Responses.LogEventResponse response){
		// Set before the error check, so loading counts as finished even when the request fails.
		isLoadDataUser = true;
		if (!response.HasErrors)
		{
			Debug.Log("-->response EVENT_LOAD..." + response.JSONString);
			GSData data = response.ScriptData;
			// Replaces GameData.userData entirely with the server copy deserialized from the
			// playerJsonData script value.
			GameData.userData = JsonUtility.FromJson<UserData>((string) data.BaseData["playerJsonData"]);
			// A name entered but never confirmed on the server is sent now; on success
			// Request_changename sets the flag and saves.
			if( GameData.userData.isInputName && !GameData.userData.isInputNameSaveToClould){
				Request_changename(GameData.userData.displayName);
			}
		}
		else
		{
			Debug.Log("Error EVENT_LOAD...");
			Debug.Log("response:" + response.Errors.JSON);
		}
	}

	// ====================================================== //

	void HighScoreMessageHandler(NewHighScoreMessage _message){
		Debug.Log("NEW HIGH SCORE \n " +  _message.LeaderboardName);
	}
	public static int GetRank_Last(){

		return rank_last;
	}
	public static int GetRank_World(){

		return rank_world;
	}
}
