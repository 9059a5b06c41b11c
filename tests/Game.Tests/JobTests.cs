/*
 * Runs each feature of the game once, end to end, along the path a player takes. Scenes are
 * loaded, input goes through Do commands (tap, type, axis, hold, key, wait), and results are read
 * from game objects, the saved PlayerPrefs, the log GameTest captures, and the text Screen prints.
 * Time moves only through wait or PlayerLoop.Frame, so every timing check is in simulated seconds.
 * Menu finds an open UI by its UI_Type, and KillMainCar deals one more than the current HP.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game, run as the player runs it.</summary>
public class JobTests : GameTest
{
	static MonoUIMenu Menu(UI type)
	{
		// FirstOrDefault gives null when no menu of that type is open; several tests rely on this
		// to check that a screen has closed.
		return UnityEngine.Object.FindObjectsOfType<MonoUIMenu>().FirstOrDefault(m => m.UI_Type == type);
	}

	static void KillMainCar()
	{
		// Dealing one more than HpCur makes the hit lethal whatever HP the car has.
		MainCar.AIControl.GetDamage(MainCar.AIControl.HpCur + 1f);
	}

	[Fact]
	public void IntroCountsWhilePlaySceneLoadsThenFades()
	{
		Load("Intro");
		UnityEngine.UI.Text text = Find<IntroControl>().m_Text;
		var seen = new HashSet<string>();
		// The loop runs up to 900 frames and stops as soon as the IntroControl is gone, collecting
		// every label it sees.
		for (int i = 0; i < 900 && Find<IntroControl>() != null; i++)
		{
			seen.Add(text.text);
			PlayerLoop.Frame();
		}
		// The labels 1%, 89% and 100% must all show, so the count passes through the middle and
		// not only its ends.
		Assert.Contains("1%", seen);
		Assert.Contains("89%", seen);
		Assert.Contains("100%", seen);
		Assert.Null(Find<IntroControl>());
		Assert.NotNull(Find<GamePlay>());
	}

	[Fact]
	public void FirstRunCreatesTheSaveAndLaterRunsLoadIt()
	{
		ToMenu();
		Assert.Equal(15000, GameData.userData.cash);
		Assert.Equal(new List<int> { 0 }, GameData.userData.listCarOwned);
		Assert.Equal(0, GameData.userData.curIDCar);
		// The test spends 2500, unlocks car 3 and selects it, then saves both locally and to the
		// cloud.
		GameData.Cash(-2500);
		GameData.UnlockCar(3);
		GameData.userData.curIDCar = 3;
		GameData.Save();
		GameData.SaveToCloud();
		// NewProcess resets the statics but keeps the save file, like restarting the program.
		NewProcess();
		Load("Scene_Play");
		Do("wait 4");
		Assert.Equal(12500, GameData.userData.cash);
		Assert.Equal("Driver", GameData.userData.displayName);
		// A body child named for car 3 shows the saved choice is put on the main car at load. No
		// name prompt appears, since a name was already given.
		Assert.NotNull(MainCar.transform.Find("CarBody_main_3"));
		Assert.Null(Find<UI_InputName>());
		// Cash is shown with a thousands separator.
		Assert.Contains("12,500", Screen());
	}

	[Fact]
	public void BackendSignsInPostsScoresAndAReturningPlayerKeepsTheLocalSave()
	{
		ToMenu();
		Assert.True(GameSparksManager.isNewUser);
		Assert.Contains("-->response EVENT_SAVE", log.ToString());
		GameSparksManager.PostScore(120);
		// With one posted score, both the world rank and the last rank are 1.
		Assert.Equal(1, GameSparksManager.GetRank_World());
		Assert.Equal(1, GameSparksManager.GetRank_Last());
		// Local cash is set to 7; after key C the player is no longer new, no EVENT_LOAD is
		// logged, and the 7 stays.
		GameData.userData.cash = 7;
		Do("key C", "wait 0.2");
		Assert.False(GameSparksManager.isNewUser);
		Assert.True(GameSparksManager.isLoadDataUser);
		Assert.DoesNotContain("EVENT_LOAD", log.ToString());
		Assert.Equal(7, GameData.userData.cash);
	}

	[Fact]
	public void ShortNameIsRefusedAndAGoodOneIsSavedAndSent()
	{
		Load("Scene_Play");
		// Bob has 3 letters, below the 4-letter minimum, so the name is refused and not marked as
		// entered.
		Do("wait 1", "type Bob", "tap btn_continue");
		Assert.Contains("NAME MUST BE AT LEAST 4 CHARACTERS LONG", Screen());
		Assert.False(GameData.userData.isInputName);
		Do("type Bobby", "tap btn_continue", "wait 0.1");
		Assert.Null(Find<UI_InputName>());
		// The accepted name goes into the local save JSON and also into GameSparks.json, which
		// sits in the same folder as the PlayerPrefs file.
		Assert.Contains("\"displayName\":\"Bobby\"", PlayerPrefs.GetString(TagDefine.saveData));
		Assert.Contains("response ChangeUserDetailsRequest succeeded", log.ToString());
		Assert.True(GameData.userData.isInputNameSaveToClould);
		string backend = System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(PlayerPrefs.FilePath), "GameSparks.json"));
		Assert.Contains("\"displayName\": \"Bobby\"", backend);
	}

	[Fact]
	public void OpeningCruisesBehindTheFilterThenFadesInTheMenu()
	{
		Load("Scene_Play");
		Do("wait 1");
		GamePlay game = Find<GamePlay>();
		// Before a name is entered, the TV filter is on, brightness is 0, and the main car is
		// under NPC control.
		Assert.True(game.cameraFilterPack_TV_80.enabled);
		Assert.Equal(0f, game.cameraFilterPack_Colors_Brightness._Brightness);
		Assert.Equal(TypeCarControl.NPC, MainCar.typeControl);
		Vector3 start = MainCar.transform.position;
		Do("type Driver", "tap btn_continue", "wait 1.5");
		float brightness = game.cameraFilterPack_Colors_Brightness._Brightness;
		// Partway through the fade, brightness is partly up; 2.5 s later the brightness filter is
		// off.
		Assert.InRange(brightness, 0.1f, 0.99f);
		Do("wait 2.5");
		Assert.False(game.cameraFilterPack_Colors_Brightness.enabled);
		// The car moved more than 3 during the opening, while it drove under NPC control.
		Assert.True(Vector3.Distance(start, MainCar.transform.position) > 3f);
		string screen = Screen();
		Assert.Contains("15,000", screen);
		Assert.Contains("button: btn_play enabled", screen);
		Assert.NotNull(Menu(UI.Wanted));
		// A fresh save shows no challenge notice.
		Assert.False(Find<UI_MainMenu>().challengeNotify.activeSelf);
	}

	[Fact]
	public void PlayStartsTheRunWithHudTutorialAndCheckpoint()
	{
		ToMenu();
		Do("tap btn_play", "wait 3");
		// Three seconds after play, the run is in Play state and the user controls the car.
		Assert.Equal(STATE.Play, Find<GamePlay>().curState);
		Assert.Equal(TypeCarControl.User, MainCar.typeControl);
		Assert.Contains("button: btn_pause enabled", Screen());
		Assert.NotNull(Menu(UI.Tutorial));
		Assert.True(GameData.userData.isTutorial_1);
		Assert.NotNull(SingletonMono<MapControl>.Instance.mainQuest.curCheckPoint);
	}

	[Fact]
	public void JoystickSteersAndThrottles()
	{
		ToPlay();
		Vector3 start = MainCar.transform.position;
		Do("axis 1 0", "wait 3");
		// Stick right is 90 degrees, less the 45 degree turn of the player's input.
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(MainCar.transform.eulerAngles.y, 45f)), 0f, 15f);
		Assert.True(MainCar.carController.GetVelocityMagnitude > 5f);
		Assert.True(Vector3.Distance(start, MainCar.transform.position) > 10f);
		// After the stick is centred for 3 s, the car slows to under 1.
		Do("axis 0 0", "wait 3");
		Assert.True(MainCar.carController.GetVelocityMagnitude < 1f);
	}

	[Fact]
	public void TurboBurnsTheGaugeAndRefillsOnRelease()
	{
		ToPlay();
		UnityEngine.UI.Image gauge = Find<UI_Turbo>().img_turbo;
		Assert.Equal(1f, gauge.fillAmount);
		Do("hold btn_turbo", "wait 0.5");
		float burnt = gauge.fillAmount;
		// A full gauge burns in 1 s of game time, whatever the frame rate.
		Assert.InRange(burnt, 0.45f, 0.55f);
		// While turbo is held, the particles on the turbo anchor are playing.
		Assert.True(MainCar.carController.turbo_anchor.GetComponentInChildren<ParticleSystem>().isPlaying);
		Do("release btn_turbo", "wait 2");
		// Two seconds after release, the gauge has refilled above where it stopped.
		Assert.True(gauge.fillAmount > burnt);
	}

	[Fact]
	public void TrafficSpawnsOffScreenDrivesAndIsRecycled()
	{
		ToMenu();
		CarNPCManager traffic = SingletonMono<MapControl>.Instance.npcManager;
		Assert.NotEmpty(traffic.listNPCCar);
		CarUserControl car = traffic.listNPCCar[0];
		CarBaseControl rule = car.AIControl;
		Vector3 from = car.transform.position;
		Do("wait 1");
		Assert.True(Vector3.Distance(from, car.transform.position) > 1f);
		// After a second of driving, every traffic car still passes CheckInScreen with a margin of
		// 1.
		Assert.All(traffic.listNPCCar, c => Assert.True(MyUtils.CheckInScreen(c.transform.position, MainCar.transform.position, 1f)));
		// The main car jumps 150 in x and z; 2 s later the first car is gone from the list and
		// others have taken its place.
		MainCar.transform.position += new Vector3(150f, 0f, 150f);
		Do("wait 2");
		Assert.DoesNotContain(traffic.listNPCCar, c => c.AIControl == rule);
		Assert.NotEmpty(traffic.listNPCCar);
	}

	[Fact]
	public void CopsSpawnOffScreenAndChase()
	{
		ToPlay();
		CopManager cops = SingletonMono<MapControl>.Instance.copManager;
		Do("wait 3");
		Assert.NotEmpty(cops.listCop);
		CarUserControl cop = cops.listCop[0];
		float before = Vector3.Distance(cop.transform.position, MainCar.transform.position);
		Do("wait 2");
		// Two seconds later the cop is closer to the main car than before.
		Assert.True(Vector3.Distance(cop.transform.position, MainCar.transform.position) < before);

		// Held fast, the cop reverses for about a second each time it is stuck, not only the first time.
		cop.rigidBody.isKinematic = true;
		// Made kinematic with zero velocity, the cop cannot move however it drives.
		cop.rigidBody.velocity = Vector3.zero;
		System.Reflection.FieldInfo back = typeof(CopControl).GetField("moveBackWard", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		string trace = "";
		for (int i = 0; i < 240; i++)
		{
			PlayerLoop.Frame();
			// Each frame adds R while the private moveBackWard flag is set, or a dot when it is
			// not.
			trace += (bool)back.GetValue(cop.AIControl) ? "R" : ".";
		}
		// Splitting on dots leaves the runs of R. At least two runs, the second one 45 frames or
		// longer, show that a new reverse follows the first.
		string[] reverses = trace.Split('.', System.StringSplitOptions.RemoveEmptyEntries);
		Assert.True(reverses.Length >= 2 && reverses[1].Length >= 45, trace);
	}

	[Fact]
	public void CrashDamagesThePlayerWithinTheClampAndKillsAWeakCop()
	{
		ToPlay();
		Do("wait 2");
		CarUserControl cop = SingletonMono<MapControl>.Instance.copManager.listCop[0];
		cop.transform.position = MainCar.transform.position + MainCar.transform.forward * 4f;
		// The cop is placed 4 ahead of the player and drives straight at it at 30.
		cop.rigidBody.velocity = -MainCar.transform.forward * 30f;
		float hp = MainCar.AIControl.HpCur;
		Do("wait 0.2");
		float lost = hp - MainCar.AIControl.HpCur;
		// The loss must lie between the 75 floor and a third of HpMax, and the tw_pov tween must
		// start.
		Assert.InRange(lost, 75f, MainCar.AIControl.HpMax / 3f);
		Assert.True(Find<UI_Manager>().tw_pov.enabled);
		CarBaseControl rule = cop.AIControl;
		// HP of 1 and then 10 damage kills the cop; 3 s later it is gone from listCop.
		rule.HpCur = 1f;
		cop.GetDamage(10f);
		Assert.True(cop.IsDie());
		Do("wait 3");
		Assert.DoesNotContain(SingletonMono<MapControl>.Instance.copManager.listCop, c => c.AIControl == rule);
	}

	[Fact]
	public void GunnerShootsTheNearestCopInRange()
	{
		ToPlay();
		Do("wait 2");
		CarUserControl cop = SingletonMono<MapControl>.Instance.copManager.listCop[0];
		// A cop standing still 8 to the side must lose HP to the gunner within 1.5 s.
		cop.transform.position = MainCar.transform.position + new Vector3(8f, 0f, 0f);
		cop.rigidBody.velocity = Vector3.zero;
		float hp = cop.AIControl.HpCur;
		Do("wait 1.5");
		Assert.True(cop.AIControl.HpCur < hp);
	}

	[Fact]
	public void CheckpointRaisesMultiplierHealsAndSetsTheNext()
	{
		ToPlay();
		MainQuestCheckPoint first = SingletonMono<MapControl>.Instance.mainQuest.curCheckPoint;
		// HP is set to 100 so that the heal can be measured.
		MainCar.AIControl.HpCur = 100f;
		MainCar.transform.position = first.transform.position;
		Do("wait 1.5");
		// Reaching the checkpoint raises the multiplier from 1 to 1.5.
		Assert.Equal(1.5f, LogicGame.multiplyFactor);
		// The heal must be at least a quarter of HpMax_begin.
		Assert.True(MainCar.AIControl.HpCur >= 100f + MainCar.AIControl.HpMax_begin / 4f);
		Assert.Contains("+25% HP", Screen());
		Assert.NotSame(first, SingletonMono<MapControl>.Instance.mainQuest.curCheckPoint);

		// Far from every checkpoint, the pick after the 50th try is any other one, even when the 50th is the current one.
		MainQuest quest = SingletonMono<MapControl>.Instance.mainQuest;
		MainCar.transform.position += new Vector3(5000f, 0f, 5000f);
		int count = quest.listCheckPoint.Length, current = System.Array.IndexOf(quest.listCheckPoint, quest.curCheckPoint);
		int seed = -1, fiftieth = -1;
		// Seeds 0, 1, 2 and so on are tried until the 50th draw of Range(0, count) equals the
		// current checkpoint's index.
		while (fiftieth != current)
		{
			Random.InitState(++seed);
			for (int i = 0; i < 50; i++)
			{
				fiftieth = Random.Range(0, count);
			}
		}
		// Reseeding puts Random back at the start of that sequence before RandomCheckPoint runs.
		Random.InitState(seed);
		// The pick runs on another task with a 5 s limit, so a pick that keeps looping fails the
		// test instead of hanging it.
		var pick = System.Threading.Tasks.Task.Run(quest.RandomCheckPoint);
		Assert.True(pick.Wait(5000));
		Assert.NotSame(quest.curCheckPoint, pick.Result);
	}

	[Fact]
	public void KillsScoreBaseTimesMultiplierTimesFiveWithPopupAndCount()
	{
		ToPlay();
		LogicGame.multiplyFactor = 2.5f;
		Do("wait 2");
		CarUserControl cop = SingletonMono<MapControl>.Instance.copManager.listCop[0];
		cop.transform.position = MainCar.transform.position + new Vector3(6f, 0f, 0f);
		cop.GetDamage(100000f);
		// 37.5 is 15 × 2.5, where 15 is what a kill scores at multiplier 1; the popup shows it
		// rounded, as 38.
		Assert.Equal(37.5f, LogicGame.totalScore);
		Assert.Equal(1, GameData.userData.Challenge_Get(ChallengeType.HIT_POLICE).count);
		Assert.Contains("text: 38", Screen());
	}

	[Fact]
	public void PropBreaksIntoDebrisAndWaterSinksTheCarAndEndsTheRun()
	{
		ToPlay();
		// At (20, 0, 0) the car breaks a prop, which scores 5 and leaves a FracturedDieTimer.
		MainCar.transform.position = new Vector3(20f, 0f, 0f);
		Do("wait 0.1");
		Assert.Equal(5f, LogicGame.totalScore);
		Assert.NotNull(Find<FracturedDieTimer>());
		// At (225, 0, 0) the car is over water: it dies by sinking, drops below y = 0, and the end
		// screen shows within the next 7 s.
		MainCar.transform.position = new Vector3(225f, 0f, 0f);
		Do("wait 0.1");
		Assert.True(MainCar.IsDie());
		Assert.True(MainCar.carController.isDieBySinking);
		Do("wait 1");
		Assert.True(MainCar.transform.position.y < 0f);
		Do("wait 6");
		Assert.NotNull(Menu(UI.EndGame));
	}

	[Fact]
	public void BustedClockShowsAndTurnsRedZToggles()
	{
		ToMenu();
		ClockBustedControl clock = Find<ClockBustedControl>();
		// Key Z shows the clock; 1.2 s later its green is under 0.5, and a second Z shrinks it to
		// zero scale.
		Do("key Z", "wait 0.7");
		Assert.True(clock.content.activeSelf);
		Do("wait 1.2");
		Assert.True(clock.content.GetComponent<TweenColor>().value.g < 0.5f);
		Do("key Z", "wait 3");
		Assert.Equal(Vector3.zero, clock.content.transform.localScale);
	}

	[Fact]
	public void DeathEndsTheRunWithCashScoreStatsAndAWantedStar()
	{
		ToPlay();
		LogicGame.totalScore = 600f;
		KillMainCar();
		Do("wait 8");
		// A score of 600 becomes cash, 15000 + 600 = 15600; the run also posts rank 1 and adds one
		// wanted star.
		Assert.Equal(15600, GameData.userData.cash);
		Assert.Equal(1, GameSparksManager.GetRank_World());
		Assert.Equal(1, GameData.userData.wanted);
		string screen = Screen();
		Assert.Contains("text: 600", screen);
		Assert.Contains("text: 15,600", screen);
		// The Replace lets the check pass whether the button is named btn_home or buttonHome.
		Assert.Contains("button: buttonHome enabled", screen.Replace("btn_home", "buttonHome"));
		Do("tap btn_home", "wait 1");
		Assert.Null(Menu(UI.EndGame));
		Assert.Equal(STATE.Menu, Find<GamePlay>().curState);
	}

	[Fact]
	public void ReadyVideoRevivesTheCar()
	{
		ToPlay();
		Do("wait 2");
		// With a video ready, the watch-ads offer appears after death.
		AdsControl.Instance.SetVideoReady(true);
		KillMainCar();
		Do("wait 5");
		Assert.NotNull(Menu(UI.WatchAdsGetLife));
		Do("tap btn_watch", "wait 2");
		// After the revive starts, this cop is killed by hand, so it is already dead when the
		// revive kills the living cops.
		CarUserControl wreck = SingletonMono<MapControl>.Instance.copManager.listCop[0];
		wreck.transform.position = MainCar.transform.position + new Vector3(6f, 0f, 0f);
		wreck.GetDamage(100000f);
		Assert.True(wreck.IsDie());
		// The mass is the marker: if it is unchanged after the revive, the cop was not killed a
		// second time.
		float mass = wreck.rigidBody.mass;
		Do("wait 1");
		Assert.False(MainCar.IsDie());
		// The car comes back at full HpMax, and the end screen never shows.
		Assert.Equal(MainCar.AIControl.HpMax, MainCar.AIControl.HpCur);
		Assert.Null(Menu(UI.EndGame));
		// The revive kills the living cops; one already dead is not killed again.
		Assert.Contains(wreck, SingletonMono<MapControl>.Instance.copManager.listCop);
		Assert.Equal(mass, wreck.rigidBody.mass);
	}

	[Fact]
	public void PauseResumeAndSoundSwitches()
	{
		ToPlay();
		Do("tap btn_pause");
		// Pausing brings the time scale near zero, and resuming restores it to exactly 1.
		Assert.True(Time.timeScale < 0.001f);
		Do("tap btn_sfx", "tap btn_mbg");
		Assert.False(SoundManager.Instance.isSoundOn);
		Assert.False(SoundManager.Instance.isMusicOn);
		Do("tap btn_resume", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Menu(UI.Pause));
		Assert.False(SoundManager.isPause_SFX_InGame);
	}

	[Fact]
	public void GarageBuysACarAfterConfirmAndPutsItOnTheCar()
	{
		ToMenu();
		Do("tap btn_garage", "tap btn_right");
		CarInfo car = SingletonMono<ResourceManager>.Instance.GetCar(1);
		Assert.Contains("text: " + car.name, Screen());
		// One short of the price, the buy is refused with a notice and no confirm popup.
		GameData.userData.cash = car.price - 1;
		Do("tap btn_buy");
		Assert.Contains("text: NOT ENOUGH MONEY", Screen());
		Assert.Null(Find<UI_PopUpBox>());
		GameData.userData.cash = 15000;
		// At 15000 the buy asks for confirmation, and cash is charged only after yes.
		Do("tap btn_buy");
		Assert.Contains("ARE YOU SURE?", Screen());
		Assert.Equal(15000, GameData.userData.cash);
		Do("tap btn_yes", "wait 0.5");
		Assert.Equal(15000 - car.price, GameData.userData.cash);
		Assert.True(GameData.CheckOwnCar(1));
		Assert.Equal(1, GameData.userData.curIDCar);
		Do("tap btn_ok", "tap btn_back", "wait 0.1");
		// Back in the menu, the main car has car 1's body and that car's HP maximum.
		Assert.NotNull(MainCar.transform.Find("CarBody_main_1"));
		Assert.Equal(car.hp, MainCar.AIControl.HpMax);
	}

	[Fact]
	public void FullChallengeIsClaimedForItsRewardAndMovesOn()
	{
		ToMenu();
		ChallengeInfo info = Find<ChallengeControl>().list_Challenge.First(c => c.type == ChallengeType.PASS_CHECKPOINT);
		// Setting the count to the first level's goal makes the row claimable.
		GameData.userData.Challenge_Get(ChallengeType.PASS_CHECKPOINT).count = info.level_list[0].amount;
		Do("tap btn_challenge");
		// The row is found by its description, formatted with that goal.
		UI_Challenge_Item row = UnityEngine.Object.FindObjectsOfType<UI_Challenge_Item>().First(r => r.txt_des.text == string.Format(info.des, info.level_list[0].amount));
		Assert.True(row.btn_claim.interactable);
		// The claim pays the first reward into cash and moves the challenge to level 1; the button
		// is then no longer interactable.
		Claim(row);
		Assert.Equal(15000 + info.level_list[0].reward_list[0].amount, GameData.userData.cash);
		ChallengeDataUser data = GameData.userData.Challenge_Get(ChallengeType.PASS_CHECKPOINT);
		Assert.Equal(1, data.level);
		Assert.False(row.btn_claim.interactable);

		int last = info.level_list.Length - 1;
		data.level = last;
		data.count = info.level_list[last].amount;
		// Init refreshes the row for the last level. Claiming there keeps the level, sets isClaim,
		// swaps the button for the claimed image, and writes it to the save.
		row.Init(info);
		Claim(row);
		Assert.Equal(last, data.level);
		Assert.True(data.isClaim);
		Assert.True(row.img_claimed.gameObject.activeSelf);
		Assert.False(row.btn_claim.gameObject.activeSelf);
		Assert.Contains("\"isClaim\":true", PlayerPrefs.GetString(TagDefine.saveData));
	}

	[Fact]
	public void OneWantedStarDropsPerFullHour()
	{
		ToMenu();
		double now = new System.TimeSpan(System.DateTime.Now.Ticks).TotalSeconds;
		GameData.userData.wanted = 3;
		// Three stars set 2.5 hours ago: two full hours drop two stars, leaving 1, and about 30
		// minutes remain until the next drop, shown as 29:5x or 30:00.
		GameData.userData.wanted_time = now - 2.5 * 3600.0;
		Do("wait 1.1");
		Assert.Equal(1, GameData.userData.wanted);
		string screen = Screen();
		Assert.Matches("text: (29:5|30:00)", screen);
		// At that point no video button is shown.
		Assert.DoesNotContain("btn_video", screen);
	}

	[Fact]
	public void PopupsCallBackAndNoticesStackAndClear()
	{
		ToMenu();
		int yes = 0;
		Find<UI_Manager>().Show_PopUp_YESNO("TITLE", "QUESTION", () => yes++, null, "BUY");
		Assert.Contains("text: QUESTION", Screen());
		// A Facebook question that replaces it labels its own yes.
		Find<UI_Manager>().Show_PopUp_YESNO_FB("LIKE?", "QUESTION", () => yes++);
		Assert.DoesNotContain("text: BUY", Screen());
		Do("tap btn_yes");
		// Only one yes callback ran, because the first popup was replaced before it was answered.
		Assert.Equal(1, yes);
		UI_Manager.Show_PopUp_OK_With_Item_Amount("GIFT", new[] { new Item_Amount { type = ItemType.CASH, amount = 500 } });
		// The OK popup lists the item amount, 500.
		Assert.Contains("500", Screen());
		Do("tap btn_ok");
		for (int i = 0; i < 4; i++)
		{
			UI_Manager.Show_Notify("NOTICE " + i);
		}
		// Four notices stack at once, and all of them clear within 2 s.
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<UI_NotifyItem>().Length);
		Do("wait 2");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<UI_NotifyItem>());
	}

	[Fact]
	public void TestApiLogsTheUserNameSignIn()
	{
		Load("TestAPI");
		// Loading TestAPI logs a device sign-in whose HasErrors is true.
		Assert.Contains("DeviceAuthenticationRequest.HasErrors:True", log.ToString());
	}

	[Fact]
	public void HudCashRollsMultiplierShowsAndJoystickLineFollows()
	{
		ToPlay();
		UnityEngine.UI.Text cash = Find<UI_CashControl>().text_cash;
		LogicGame.totalScore = 1000f;
		UI_Manager.Refresh_GameplayScore();
		Do("wait 0.05");
		// The cash text rolls up: it is not yet 1,000 after 0.05 s, and it reaches 1,000 within
		// the next second.
		Assert.NotEqual("1,000", cash.text);
		Do("wait 1");
		Assert.Equal("1,000", cash.text);
		LogicGame.PlusMultiply();
		// PlusMultiply takes the multiplier from 1 to 1.5, shown as X1.5.
		Assert.Equal("X1.5", Find<UI_Multiply>().text_cash.text);
		Do("axis 1 0", "wait 0.05");
		UI_LineConnectJoystick pad = Find<UI_LineConnectJoystick>();
		Assert.True(pad.imageRectTransform.enabled);
		// While the stick is held, the joystick line is shown and stretched more than 10 wide.
		Assert.True(pad.rectTransform.sizeDelta.x > 10f);
	}
}
