/*
 * Runs a play session. Start loads data and starts an opening coroutine that drives the main car
 * as an NPC behind the menu, waits for cloud user data and a display name, then fades in the menu.
 * SwitchState(Play) fades the TV filter out and returns control to the player. The Unity update
 * calls forward ticks to MapControl according to curState. EndGame either offers an ad-funded
 * extra life or saves the score and shows the end screen. OneMoreLife revives the car and kills
 * the current cops.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlay : SingletonMono<GamePlay>
{
	/// <summary>
	/// Only Menu and Play forward ticks; any other state ticks nothing.
	/// </summary>
	public STATE curState = STATE.Play;

	public CameraSpecialFollow camSmoothFollow;

	public CameraFilterPack_TV_80 cameraFilterPack_TV_80;

	public CameraFilterPack_Colors_Brightness cameraFilterPack_Colors_Brightness;

	public GameObject ui_Top_Left;

	public UI_Manager ui_manager;

	public Transform startPoint;

	[HideInInspector]
	public bool isWaitForInputName;

	/// <summary>
	/// Holds the time scale from Pause(true); Pause(false) restores it.
	/// </summary>
	private float lastTimeScale;

	private void Start()
	{
		Application.targetFrameRate = 60;
		Time.timeScale = 1f;
		// InitGame runs first because the coroutine reads GameData.userData.
		InitGame();
		StartCoroutine(OpenningGame());
	}

	private void InitGame()
	{
		GameData.Load();
		ui_manager.Init();
		LogicGame.Reset();
	}

	private IEnumerator OpenningGame()
	{
		CarUserControl control = PrefabGame.Get<CarUserControl>("CarControl");
		control.Init(TypeCarControl.User);
		control.name = "MainCar";
		SingletonMono<MapControl>.Instance.mainChar = control;
		camSmoothFollow.smoothDampTime = 0f;
		camSmoothFollow.SetTarget(control.transform);
		// The integer Range excludes its upper bound, so only the first Length-1 nodes can be
		// picked.
		int randomIndexnode = UnityEngine.Random.Range(0, SingletonMono<MapControl>.Instance.AllNodeOnMap.Length - 1);
		GizmobCell node = SingletonMono<MapControl>.Instance.AllNodeOnMap[randomIndexnode];
		// The user rule is backed up; DoStartGame restores it with UseRuleFromBackup.
		control.ChangeRuleAndBackup(TypeCarControl.NPC);
		control.InitNPC(node);
		control.carController.SetNPCSpeed();
		Vector3 delta = node.connectList[0].transform.position - node.transform.position;
		Vector3 dir = delta.normalized;
		Vector3 pos = node.transform.position + dir * UnityEngine.Random.Range(0f, delta.magnitude);
		// Yaw in degrees from the XZ direction: dir (1,0,0) gives 90 and dir (0,0,1) gives 0.
		Vector3 targetAngle = new Vector3(0f, Mathf.Atan2(dir.x, dir.z) * 180f / Mathf.PI, 0f);
		Quaternion rotation = Quaternion.Euler(targetAngle);
		control.transform.position = pos;
		control.transform.rotation = rotation;
		control.carController.SetWheelTrail(false);
		// The screen starts fully faded (TV fade 1, brightness 0) until the menu fade-in.
		cameraFilterPack_TV_80.enabled = true;
		cameraFilterPack_TV_80.Fade = 1f;
		cameraFilterPack_Colors_Brightness.enabled = true;
		cameraFilterPack_Colors_Brightness._Brightness = 0f;
		// Polls once a frame until GameSparksManager reports the user data as loaded.
		while (!GameSparksManager.isLoadDataUser)
		{
			yield return new WaitForEndOfFrame();
		}
		if (!GameData.userData.isInputName)
		{
			isWaitForInputName = true;
			SingletonMono<UI_Manager>.Instance.Show_InputName();
			while (isWaitForInputName)
			{
				yield return new WaitForEndOfFrame();
			}
			isWaitForInputName = false;
		}
		float timeCount = 0f;
		UI_Manager.SetUpForMainMenu();
		yield return new WaitForSeconds(0.5f);
		// A damp time of 0 snaps the camera onto the car at start; 5 gives a slow drift on the
		// menu.
		camSmoothFollow.smoothDampTime = 5f;
		SoundManager.PlayMusic_Menu(true);
		while (true)
		{
			// Brightness rises by 0.5 per second, so it reaches 1 after about 2 seconds.
			cameraFilterPack_Colors_Brightness._Brightness = (timeCount += Time.deltaTime * 0.5f);
			if (timeCount >= 1f)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		cameraFilterPack_Colors_Brightness._Brightness = 1f;
		cameraFilterPack_Colors_Brightness.enabled = false;
		ui_manager.Show_MainMenu_Openning();
	}

	public void SwitchState(STATE state)
	{
		// Only Play starts a coroutine; other states just set curState.
		switch (state)
		{
		case STATE.Play:
			StartCoroutine(DoStartGame());
			break;
		}
		curState = state;
	}

	private void Update()
	{
		switch (curState)
		{
		case STATE.Menu:
			// In Menu the camera follow's FixedUpdateGame is called from both Update and
			// FixedUpdate.
			SingletonMono<MapControl>.Instance.camerafollow.FixedUpdateGame();
			SingletonMono<MapControl>.Instance.UpdateGame();
			ui_manager.UpdateGame();
			break;
		case STATE.Play:
			SingletonMono<MapControl>.Instance.UpdateGame();
			ui_manager.UpdateGame();
			break;
		}
	}

	private void FixedUpdate()
	{
		switch (curState)
		{
		case STATE.Menu:
			SingletonMono<MapControl>.Instance.camerafollow.FixedUpdateGame();
			SingletonMono<MapControl>.Instance.FixedUpdateGame();
			break;
		case STATE.Play:
			SingletonMono<MapControl>.Instance.FixedUpdateGame();
			break;
		}
	}

	private void LateUpdate()
	{
		switch (curState)
		{
		case STATE.Menu:
			SingletonMono<MapControl>.Instance.LateUpdateGame();
			break;
		case STATE.Play:
			SingletonMono<MapControl>.Instance.LateUpdateGame();
			break;
		}
	}

	private IEnumerator DoStartGame()
	{
		SingletonPersistent<AdsControl>.Instance.CloseBanner();
		SingletonMono<UI_Manager>.Instance.Show_MainMenu(false);
		LogicGame.Reset();
		SoundManager.PlayMusic_Menu(false);
		SoundManager.PlayMusic_Action(true);
		cameraFilterPack_TV_80.enabled = true;
		cameraFilterPack_TV_80.Fade = 1f;
		float timeCount = 1f;
		UI_Manager.Refresh_GameplayScore();
		while (true)
		{
			// The TV fade falls from 1 to 0 over about 2 seconds, while the camera damp eases 3%
			// per frame toward 0.15.
			timeCount -= Time.deltaTime * 0.5f;
			camSmoothFollow.smoothDampTime = Mathf.Lerp(camSmoothFollow.smoothDampTime, 0.15f, 0.03f);
			if (timeCount < 0f)
			{
				break;
			}
			cameraFilterPack_TV_80.Fade = timeCount;
			yield return new WaitForEndOfFrame();
		}
		timeCount = 0f;
		cameraFilterPack_TV_80.Fade = timeCount;
		cameraFilterPack_TV_80.enabled = false;
		UI_Manager.SetUpForPlayScene();
		SingletonMono<MapControl>.Instance.mainChar.SetAudio(true);
		SingletonMono<MapControl>.Instance.mainChar.carController.SetWheelTrail(true);
		yield return new WaitForSeconds(0.5f);
		camSmoothFollow.smoothDampTime = 0.15f;
		SingletonMono<MapControl>.Instance.mainChar.UseRuleFromBackup();
		SingletonMono<MapControl>.Instance.mainChar.SetUserSpeed();
		SingletonMono<MapControl>.Instance.CreateQuest();
		if (!GameData.userData.isTutorial_1)
		{
			GameData.userData.isTutorial_1 = true;
			GameData.Save();
			SingletonMono<UI_Manager>.Instance.Show_Tutorial();
		}
		LogicGame.timePlay = 0f;
	}

	public void EndGame()
	{
		// The extra life is offered only when an ad video is ready and
		// LogicGame.isOfferOneMoreLife is still false.
		if (SingletonPersistent<AdsControl>.Instance.IsVideoReady() && !LogicGame.isOfferOneMoreLife)
		{
			LogicGame.isOfferOneMoreLife = true;
			SoundManager.PlayMusic_Action(false);
			SingletonMono<MapControl>.Instance.navigator_mainquest.Show(false);
			UI_Manager.SetUpForMainMenu();
			StartCoroutine(Show_WatchAdsGetLife());
		}
		else
		{
			StartCoroutine(DoEndGame());
		}
	}

	private IEnumerator Show_WatchAdsGetLife()
	{
		cameraFilterPack_TV_80.enabled = true;
		float timeCount = 0f;
		while (true)
		{
			cameraFilterPack_TV_80.Fade = (timeCount += Time.deltaTime * 0.5f);
			if (timeCount >= 1f)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		cameraFilterPack_TV_80.Fade = 1f;
		yield return new WaitForSeconds(1.5f);
		UI_Manager.Show_WatchAdsGetLife();
	}

	private IEnumerator DoEndGame()
	{
		// The score is truncated to int and added as cash, then saved locally, saved to the cloud
		// and posted.
		GameData.Cash((int)LogicGame.totalScore);
		GameData.Save();
		GameData.SaveToCloud();
		GameSparksManager.PostScore((int)LogicGame.totalScore);
		SoundManager.PlayMusic_Action(false);
		SingletonMono<MapControl>.Instance.navigator_mainquest.Show(false);
		UI_Manager.SetUpForMainMenu();
		// If the TV filter is already on, for example faded in by the extra-life offer, the 2.5
		// second wait and fade are skipped.
		if (!cameraFilterPack_TV_80.enabled)
		{
			yield return new WaitForSeconds(2.5f);
			cameraFilterPack_TV_80.enabled = true;
			float timeCount = 0f;
			while (true)
			{
				cameraFilterPack_TV_80.Fade = (timeCount += Time.deltaTime * 0.5f);
				if (timeCount >= 1f)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			cameraFilterPack_TV_80.Fade = 1f;
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		UI_Manager.Show_EndGame();
	}

	public void Restart()
	{
		SceneManager.LoadScene("Scene_Play");
	}

	private IEnumerator HandleRestart()
	{
		float timeCount = 1f;
		cameraFilterPack_Colors_Brightness.enabled = true;
		while (true)
		{
			cameraFilterPack_Colors_Brightness._Brightness = (timeCount -= Time.deltaTime * 0.5f);
			if (timeCount <= 0f)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		cameraFilterPack_Colors_Brightness._Brightness = 0f;
		SceneManager.LoadScene("Scene_Play");
	}

	public static bool IsStatePlay()
	{
		return SingletonMono<GamePlay>.Instance.curState == STATE.Play;
	}

	public void Pause(bool b)
	{
		if (b)
		{
			lastTimeScale = Time.timeScale;
			// The scale is set near zero rather than to exactly zero.
			Time.timeScale = 0.00001f;
		}
		else
		{
			Time.timeScale = lastTimeScale;
		}
	}

	public void SetMainCamera(bool b)
	{
		camSmoothFollow.gameObject.SetActive(b);
	}

	private void show_video_for_OneMoreLife()
	{
		SingletonPersistent<AdsControl>.Instance.ShowVideo(VideoRewardType.OneMoreLife);
	}

	public void OneMoreLife()
	{
		StartCoroutine(Handle_OneMoreLife());
	}

	private IEnumerator Handle_OneMoreLife()
	{
		cameraFilterPack_TV_80.enabled = true;
		float timeCount = 1f;
		while (true)
		{
			// The TV fade falls from 1 to 0 over about 2 seconds before the revive.
			cameraFilterPack_TV_80.Fade = (timeCount -= Time.deltaTime * 0.5f);
			if (timeCount <= 0f)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		cameraFilterPack_TV_80.Fade = 0f;
		cameraFilterPack_TV_80.enabled = false;
		yield return new WaitForSeconds(0.2f);
		CarUserControl user = MapControl.GetMainPlayer();
		// Revives by clearing the death flag and restoring full HP.
		user.AIControl.isDie = false;
		user.AIControl.HpCur = user.AIControl.HpMax;
		user.carController.TurnWhite();
		// A car that sank is moved to the nearest node with reset rotation and velocity, and
		// camera follow resumes. If no node is found, the flag is still cleared but the car stays
		// put.
		if (user.carController.isDieBySinking)
		{
			user.carController.isDieBySinking = false;
			GizmobCell node = SingletonMono<MapControl>.Instance.FindApointNearThis(user.transform.position);
			if (node != null)
			{
				user.transform.position = node.transform.position;
				user.transform.rotation = Quaternion.identity;
				user.rigidBody.velocity = Vector3.zero;
				user.rigidBody.useGravity = true;
				SingletonMono<MapControl>.Instance.camerafollow.SetStopFollow(false);
				SingletonMono<MapControl>.Instance.cameraSizeDependOnSpeedCar.SetStop(false);
				yield return new WaitForSeconds(0.5f);
			}
		}
		SoundManager.PlayMusic_Action(true);
		SoundManager.Play_CheckPoint();
		SingletonMono<MapControl>.Instance.navigator_mainquest.Show(true);
		UI_Manager.SetUpForPlayScene();
		UI_Manager.SetHpRatio(1f);
		// Cops are killed but stay in the list until the off-screen check removes them.
		SingletonMono<MapControl>.Instance.copManager.Destroy_All_Cop();
		EffectManager.Create("relive_effect", user.transform.position, MapControl.getPosMainPlayer());
	}
}
