/*
 * Tests the game's rules through their public entry points: money and wanted-star limits on the
 * save data, kill scoring and run reset in LogicGame, challenge completion and claiming, and what
 * the backend does without network. The save-data tests build UserData directly; the others go
 * through GameTest helpers that reach the play or menu screen first and read the rendered screen
 * text or the captured log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules under the jobs: save data, scoring, challenges and the backend's error path.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Local clock in seconds, the scale the wanted test uses when it backdates wanted_time.
	/// </summary>
	static double Now => new TimeSpan(DateTime.Now.Ticks).TotalSeconds;

	/// <summary>
	/// First throws InvalidOperationException if the list has no challenge of that type.
	/// </summary>
	static ChallengeInfo Challenge(ChallengeType type) => Find<ChallengeControl>().list_Challenge.First(c => c.type == type);

	[Fact]
	public void UserData_CashStopsAtZero()
	{
		var user = new UserData { cash = 100 };
		// 100 - 250 clamps to 0, not -150.
		user.Cash(-250);
		Assert.Equal(0, user.cash);
		user.Cash(40);
		user.Cash(-40);
		Assert.Equal(0, user.cash);
	}

	[Fact]
	public void UserData_WantedStarsStopAtTheMaxAndOneDropsPerFullHour()
	{
		// Also set as GameData.userData, so the user under test is the global one.
		var user = GameData.userData = new UserData { wanted_max = 3 };
		user.Wanted_Plus();
		// The first star starts a one-hour timer; the 5-second margin covers elapsed time.
		Assert.InRange(user.Wanted_GetTimeLeft(), 3595f, 3600f);
		// Moving the start back 1800 seconds leaves about half an hour on the timer.
		user.wanted_time -= 1800.0;
		for (int i = 0; i < 4; i++)
		{
			user.Wanted_Plus();
		}
		// 1 + 4 stars requested, capped at wanted_max 3; the extra stars leave the timer at about
		// 1800.
		Assert.Equal(3, user.wanted);
		Assert.True(user.IsFullWanted());
		Assert.InRange(user.Wanted_GetTimeLeft(), 1795f, 1800f);
		// Under an hour elapsed, so Refresh reports no change.
		Assert.False(user.Wanted_Refresh());
		Assert.Equal(3, user.wanted);

		// Five hours back at one drop per hour takes 3 stars to 0, not -2, and restarts a full
		// hour.
		user.wanted_time = Now - 5 * 3600.0;
		Assert.True(user.Wanted_Refresh());
		Assert.Equal(0, user.wanted);
		Assert.InRange(user.Wanted_GetTimeLeft(), 3595f, 3600f);
	}

	[Fact]
	public void UserData_ChallengePickMaxKeepsTheHighest()
	{
		var user = new UserData();
		user.Challenge_Pick_Max(ChallengeType.GET_PROP_CHAIN, 5);
		// A lower value never replaces the stored 5; only one entry per type is kept.
		user.Challenge_Pick_Max(ChallengeType.GET_PROP_CHAIN, 3);
		Assert.Equal(5, user.Challenge_Get(ChallengeType.GET_PROP_CHAIN).count);
		user.Challenge_Pick_Max(ChallengeType.GET_PROP_CHAIN, 8);
		Assert.Equal(8, user.Challenge_Get(ChallengeType.GET_PROP_CHAIN).count);
		Assert.Single(user.challengeData);
	}

	[Fact]
	public void UserData_InvitesRefuseDuplicates()
	{
		var user = new UserData();
		Assert.True(user.AddInviteFriends("ann"));
		Assert.False(user.AddInviteFriends("ann"));
		Assert.True(user.AddInviteFriends("bob"));
		Assert.Equal(2, user.Get_Invite_Amount());
	}

	[Fact]
	public void LogicGame_KillsScoreBaseTimesMultiplierTimesFiveAndResetClearsTheRun()
	{
		ToPlay();
		Vector3 at = MainCar.transform.position;
		LogicGame.Die_Prop(at);
		LogicGame.Die_NPC_Car(at);
		LogicGame.Die_Cop_Car(at);
		// At factor 1, 5 + 10 + 15 = 30, i.e. bases 1, 2 and 3 times 5.
		Assert.Equal(30f, LogicGame.totalScore);
		// Each call also counts one checkpoint, which feeds the checkpoint-chain challenge.
		LogicGame.PlusMultiply();
		LogicGame.PlusMultiply();
		Assert.Equal(2f, LogicGame.multiplyFactor);
		Assert.Equal(2, LogicGame.checkpoint);
		LogicGame.Die_Prop(at);
		// At factor 2 each kill doubles: prop 10, car 20, cop 30.
		Assert.Equal(40f, LogicGame.totalScore);
		LogicGame.Die_NPC_Car(at);
		Assert.Equal(60f, LogicGame.totalScore);
		LogicGame.Die_Cop_Car(at);
		Assert.Equal(90f, LogicGame.totalScore);
		Assert.Equal(new[] { 2, 2, 2 }, new[] { LogicGame.count_prop, LogicGame.count_car, LogicGame.count_police });
		Assert.Equal(2, GameData.userData.Challenge_Get(ChallengeType.PASS_CHECKPOINT_CHAIN).count);
		Assert.Contains("text: X2.0", Screen());

		// Set first so that Reset clearing it is visible.
		LogicGame.isOfferOneMoreLife = true;
		LogicGame.Reset();
		Assert.Equal(1f, LogicGame.multiplyFactor);
		Assert.Equal(0f, LogicGame.totalScore);
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { LogicGame.count_prop, LogicGame.count_car, LogicGame.count_police, LogicGame.checkpoint });
		Assert.False(LogicGame.isOfferOneMoreLife);
		Assert.DoesNotContain("text: X", Screen());
	}

	[Fact]
	public void Challenge_CounterTypeCompletesAtTheAmountAndUnclaimed()
	{
		ToMenu();
		ChallengeControl control = Find<ChallengeControl>();
		ChallengeInfo cops = Challenge(ChallengeType.Beat_Cop_Car);
		ChallengeDataUser data = control.Get(cops.type);
		// One short of the first level's amount is not complete; reaching it is.
		data.count = cops.level_list[0].amount - 1;
		Assert.False(control.CheckChallengeCompleted(cops));
		data.count++;
		Assert.True(control.CheckChallengeCompleted(cops));
		Assert.True(control.CheckAnyChallengeCompleted());
		control.Claim(cops.type);
		// A claimed challenge no longer counts as completed.
		Assert.False(control.CheckChallengeCompleted(cops));
	}

	[Fact]
	public void Challenge_UnlockCompletesByOwningTheCar()
	{
		ToMenu();
		ChallengeControl control = Find<ChallengeControl>();
		ChallengeInfo pick = Challenge(ChallengeType.PICK_CAR);
		Assert.False(control.CheckChallengeCompleted(pick));
		// nameID holds the car id as text; owning that car completes the challenge.
		GameData.UnlockCar(int.Parse(pick.level_list[0].nameID));
		Assert.True(control.CheckChallengeCompleted(pick));
		Find<UI_MainMenu>().CheckAnyChallengeCompleted();
		Assert.Contains("CHALLENGE COMPLETED!", Screen());
		control.Get(pick.type).isClaim = true;
		Assert.False(control.CheckChallengeCompleted(pick));

		ChallengeLevel last = pick.level_list[pick.level_list.Length - 1];
		// Jumps to the last level and unclaims it so the claim button shows.
		control.Get(pick.type).level = pick.level_list.Length - 1;
		control.Get(pick.type).isClaim = false;
		GameData.UnlockCar(int.Parse(last.nameID));
		Do("tap btn_challenge");
		string des = string.Format(pick.des, ResourceManager.Instance.GetCar(int.Parse(last.nameID)).name);
		// The row is found by its description, formatted with the car's name.
		UI_Challenge_Item row = UnityEngine.Object.FindObjectsOfType<UI_Challenge_Item>().First(r => r.txt_des.text == des);
		Claim(row);
		Assert.True(row.img_claimed.gameObject.activeSelf);
		Assert.False(row.btn_claim.gameObject.activeSelf);
		Assert.DoesNotContain("CHALLENGE COMPLETED!", Screen());
	}

	[Fact]
	public void Backend_WithNoSignInAPostLogsAnErrorAndRanksStayUnknown()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		ToMenu();
		// With no network the menu never starts device authentication.
		Assert.DoesNotContain("Send DeviceAuthenticationRequest", log.ToString());
		GameSparksManager.PostScore(500);
		// One post is expected to log this error on exactly two lines; -1 ranks mean unknown.
		Assert.Equal(2, Count("Error Posting Score..."));
		Assert.Equal(-1, GameSparksManager.GetRank_World());
		Assert.Equal(-1, GameSparksManager.GetRank_Last());
	}

	int Count(string text)
	{
		// Counts lines, so a line that holds the text twice counts once.
		return log.ToString().Split('\n').Count(l => l.Contains(text));
	}
}
