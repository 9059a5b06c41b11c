using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene builders: the intro, the play scene (game, camera rig, HUD, map, managers) and the
/// TestAPI scene.
/// </summary>
public static class Scenes
{
	public static void Intro()
	{
		GameObject canvas = Ui.Go("Canvas_Intro");
		canvas.AddComponent<RectTransform>();
		IntroControl intro = canvas.AddComponent<IntroControl>();
		intro.m_Text = Ui.Text("txt_loading", canvas.transform);
		intro.tweenAlpha = Ui.Alpha(intro.m_Text.gameObject, 0f, 1f, 0.5f);
		// Keeps the loading canvas alive across the scene load.
		UnityEngine.Object.DontDestroyOnLoad(canvas);
	}

	public static void TestApi()
	{
		Ui.Add<TestAPI>("TestAPI");
	}

	public static void Play()
	{
		GamePlay game = Ui.Add<GamePlay>("GamePlay");
		game.curState = STATE.Menu;
		game.startPoint = Ui.Go("startPoint").transform;

		CameraSpecialFollow rig = Ui.Add<CameraSpecialFollow>("CameraRig");
		CameraSizeDependOnSpeedCar zoom = rig.gameObject.AddComponent<CameraSizeDependOnSpeedCar>();
		Transform shaker = Ui.Add<CamaraShakeControl>("Shaker", rig.transform).transform;
		// The camera is 50 above the rig and turned 90° on x to look straight down.
		GameObject cam = Ui.Go("Main Camera", shaker, 0f, 50f, 0f);
		cam.tag = "MainCamera";
		cam.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		zoom.cam = cam.AddComponent<Camera>();
		// The camera starts at the smallest zoom size.
		zoom.cam.orthographicSize = zoom.minSize;
		game.camSmoothFollow = rig;
		game.cameraFilterPack_TV_80 = cam.AddComponent<CameraFilterPack_TV_80>();
		game.cameraFilterPack_Colors_Brightness = cam.AddComponent<CameraFilterPack_Colors_Brightness>();

		game.ui_manager = Hud(out game.ui_Top_Left);
		Map(rig, zoom);
		Clock();

		Ui.Add<SoundManager>("SoundManager");
		Ui.Add<PrefabGame>("PrefabGame");
		// Set after the JSON fill so the JSON cannot replace it. The lookup needs
		// Prefabs.RegisterAll to have run.
		ResourceManager res = Data(Ui.Add<ResourceManager>("ResourceManager"));
		res.pf_item_amount = Resources.Load<GameObject>("UI_An_Item");
		Data(Ui.Add<ChallengeControl>("ChallengeControl"));
		Ui.Add<GameSparksManager>("GameSparksManager");
		Ui.Add<AdsControl>("AdsControl");
		Ui.Add<FacebookController>("FacebookController");
	}

	/// <summary>Fills a component with its inspector values from Data/&lt;Type&gt;.json.</summary>
	static T Data<T>(T component) where T : Component
	{
		// ResourceManager, for example, reads <base>/Data/ResourceManager.json. A missing file
		// throws, and fields absent from the JSON keep their values.
		string path = Path.Combine(AppContext.BaseDirectory, "Data", typeof(T).Name + ".json");
		JsonUtility.FromJsonOverwrite(File.ReadAllText(path), component);
		return component;
	}

	/// <summary>The canvas with UI_Manager and every HUD part it holds; play-only parts start hidden.</summary>
	static UI_Manager Hud(out GameObject topLeft)
	{
		RectTransform canvas = Ui.Rect("Canvas");
		// The canvas is sized once, to the screen at build time.
		canvas.sizeDelta = new Vector2(Screen.width, Screen.height);
		UI_Manager ui = canvas.gameObject.AddComponent<UI_Manager>();

		topLeft = Ui.Rect("top_left", canvas, -400f, 900f).gameObject;
		ui.ui_cash = Ui.Rect("ui_cash", topLeft.transform).gameObject.AddComponent<UI_CashControl>();
		ui.ui_cash.tws = Ui.Scale(ui.ui_cash.gameObject, 1.3f, 1f, 0.3f);
		ui.ui_cash.text_cash = Ui.Text("txt_cash", ui.ui_cash.transform, "0");
		ui.ui_cash.twc = Ui.Tint(ui.ui_cash.text_cash.gameObject, Color.yellow, Color.white, 0.5f);
		ui.ui_cash.gameObject.SetActive(false);

		ui.ui_mainstat = Ui.Rect("ui_mainstat", canvas, 0f, 800f).gameObject;
		ui.ui_mainchar_hp = Ui.Rect("ui_hp", ui.ui_mainstat.transform).gameObject.AddComponent<UI_HpBarControl>();
		ui.ui_mainchar_hp.tws = Ui.Scale(ui.ui_mainchar_hp.gameObject, 1.2f, 1f, 0.3f);
		ui.ui_mainchar_hp.imgFullBar = Ui.Image("hp_bar", ui.ui_mainchar_hp.transform, Color.green);
		ui.ui_multiply = Ui.Rect("ui_multiply", ui.ui_mainstat.transform).gameObject.AddComponent<UI_Multiply>();
		ui.ui_multiply.text_cash = Ui.Text("txt_multiply", ui.ui_multiply.transform);
		ui.ui_gun = Ui.Rect("ui_gun", ui.ui_mainstat.transform).gameObject.AddComponent<UI_GunControl>();
		ui.ui_mainstat.SetActive(false);

		ui.ui_turbo = Ui.Rect("ui_turbo", canvas, 400f, -700f).gameObject.AddComponent<UI_Turbo>();
		ui.ui_turbo.img_turbo = Ui.Image("turbo_gauge", ui.ui_turbo.transform, Color.cyan);
		PointerHold turbo = Ui.Button("btn_turbo", ui.ui_turbo.transform).gameObject.AddComponent<PointerHold>();
		// Holding the button turns turbo on and releasing it turns it off.
		turbo.down.AddListener(UI_Manager.Turn_On);
		turbo.up.AddListener(UI_Manager.Turn_Off);
		ui.ui_turbo.gameObject.SetActive(false);

		ui.btn_pause = Ui.Button("btn_pause", canvas, ui.OnClick_Pause);
		ui.btn_pause.gameObject.SetActive(false);

		ui.InputCanvas = Ui.Rect("InputCanvas", canvas).gameObject;
		UI_LineConnectJoystick pad = Ui.Rect("joystick", ui.InputCanvas.transform).gameObject.AddComponent<UI_LineConnectJoystick>();
		pad.pad_base = Ui.Rect("pad_base", pad.transform, -300f, -700f);
		pad.imageRectTransform = Ui.Image("line", pad.transform);
		pad.rectTransform = (RectTransform)pad.imageRectTransform.transform;
		pad.pad_joystick = Ui.Rect("pad_joystick", pad.transform, -300f, -700f);
		ui.InputCanvas.SetActive(false);

		ui.ui_bonusInGame = Ui.Rect("ui_bonusInGame", canvas).gameObject.AddComponent<UI_BonusInGame>();
		ui.ui_bonusInGame.twa_content = Ui.Alpha(ui.ui_bonusInGame.gameObject, 0f, 1f, 0.3f);
		ui.ui_bonusInGame.pf_bonus_cash = Bonus("bonus_cash", ui.ui_bonusInGame.transform, canvas);
		ui.ui_bonusInGame.pf_bonus_multiply = Bonus("bonus_multiply", ui.ui_bonusInGame.transform, canvas);

		ui.ui_notify = Ui.Rect("ui_notify", canvas, 0f, 300f).gameObject.AddComponent<UI_Notify>();
		ui.ui_notify.twa_content = Ui.Alpha(ui.ui_notify.gameObject, 0f, 1f, 0.3f);
		Text notice = Ui.Text("notify_item", ui.ui_notify.transform);
		UI_NotifyItem item = notice.gameObject.AddComponent<UI_NotifyItem>();
		item.txtContent = notice;
		item.defaultColor = Color.white;
		item.anim = Ui.Anim(notice.gameObject, 1.5f, false, (1.5f, "SetDisable_______________"));
		notice.gameObject.SetActive(false);
		ui.ui_notify.pf_textNotify = notice.gameObject;

		// The red overlay is fully transparent at rest. The tween runs its alpha from 0.5 to 0
		// over 0.5 s.
		ui.tw_pov = Ui.Alpha(Ui.Image("img_pov", canvas, new Color(1f, 0f, 0f, 0f)).gameObject, 0.5f, 0f, 0.5f);
		return ui;
	}

	/// <summary>A bonus popup template: text at a canvas point, gone when its clip ends.</summary>
	static GameObject Bonus(string name, Transform parent, RectTransform canvas)
	{
		RectTransform rt = Ui.Rect(name, parent);
		UI_BonusInGame_Item_Cash item = rt.gameObject.AddComponent<UI_BonusInGame_Item_Cash>();
		item.rTr_canvas = canvas;
		item.rTr_this = rt;
		item.txt = Ui.Text("txt", rt);
		// The clip ends in SelfDeactive at 1.5 s, and the template itself starts inactive.
		Ui.Anim(rt.gameObject, 1.5f, true, (1.5f, "SelfDeactive"));
		rt.gameObject.SetActive(false);
		return rt.gameObject;
	}

	/// <summary>The busted clock over the main car: a content part that scales, fades and reddens.</summary>
	static void Clock()
	{
		ClockBustedControl clock = Ui.Add<ClockBustedControl>("ClockBusted");
		Ui.Scale(clock.gameObject, 1f, 1.2f, 0.25f);
		clock.content = Ui.Go("content", clock.transform, 0f, 3f, 0f);
		Ui.Scale(clock.content, 0f, 1f, 0.25f);
		Ui.Alpha(clock.content, 0f, 1f, 0.25f);
		Ui.Tint(clock.content, Color.white, Color.red, 0.3f);
		clock.spr_base = Ui.Add<SpriteRenderer>("spr_base", clock.content.transform);
		clock.spr_needle = Ui.Add<SpriteRenderer>("spr_needle", clock.content.transform);
	}

	/// <summary>
	/// A blank placeholder map: an 11 x 11 grid of road nodes 40 apart, checkpoints in the blocks
	/// between the roads, props on the roads near the centre and a pool of water past the east edge.
	/// </summary>
	static void Map(CameraSpecialFollow rig, CameraSizeDependOnSpeedCar zoom)
	{
		MapControl map = Ui.Add<MapControl>("MapControl");
		Transform t = map.transform;
		map.camerafollow = rig;
		map.cameraSizeDependOnSpeedCar = zoom;
		Transform roads = Ui.Go("Nodes", t).transform;
		// grid[x, z] uses x = i % 11 and z = i / 11, and positions are (x - 5) * 40, from -200 to
		// 200. node_12, for example, is at (-160, 0, -160).
		GizmobCell[,] grid = new GizmobCell[11, 11];
		map.AllNodeOnMap = new GizmobCell[121];
		for (int i = 0; i < 121; i++)
		{
			map.AllNodeOnMap[i] = grid[i % 11, i / 11] = Ui.Add<GizmobCell>("node_" + i, roads, (i % 11 - 5) * 40f, 0f, (i / 11 - 5) * 40f);
		}
		for (int i = 0; i < 121; i++)
		{
			int x = i % 11, z = i / 11;
			// Links go to the four neighbours only. Edge nodes get three and corners two. Each
			// node adds its own links, so every link exists both ways.
			foreach (var d in new[] { (1, 0), (0, 1), (-1, 0), (0, -1) })
			{
				if (x + d.Item1 >= 0 && x + d.Item1 < 11 && z + d.Item2 >= 0 && z + d.Item2 < 11)
				{
					grid[x, z].connectList.Add(grid[x + d.Item1, z + d.Item2]);
				}
			}
		}
		map.copManager = Ui.Add<CopManager>("CopManager", t);
		map.npcManager = Ui.Add<CarNPCManager>("CarNPCManager", t);
		map.bulletManager = Ui.Add<BulletManager>("BulletManager", t);
		map.navigator_mainquest = Ui.Add<Navigator>("Navigator", t);
		Ui.Add<MeshRenderer>("arrow", map.navigator_mainquest.transform, 0f, 2f, 4f);
		map.navigator_mainquest.gameObject.SetActive(false);

		MainQuest quest = map.mainQuest = Ui.Add<MainQuest>("MainQuest", t);
		quest.navigator = map.navigator_mainquest;
		quest.focus_main_quest = Ui.Go("focus_main_quest", quest.transform).transform;
		quest.focus_main_quest.gameObject.SetActive(false);
		float[] spots = { 60, 60, -60, 60, 60, -60, -60, -60, 140, -20, -140, 20, 20, 140, -20, -140 };
		quest.listCheckPoint = new MainQuestCheckPoint[spots.Length / 2];
		for (int i = 0; i < quest.listCheckPoint.Length; i++)
		{
			MainQuestCheckPoint cp = quest.listCheckPoint[i] = Ui.Add<MainQuestCheckPoint>("checkpoint_" + i, quest.transform, spots[2 * i], 0f, spots[2 * i + 1]);
			Trigger(cp.gameObject, new Vector3(6f, 3f, 6f));
			cp.particleEffect = Ui.Go("particle", cp.transform);
			Ui.Particle(cp.particleEffect, 1f, true, true);
			cp.mainQuest = quest;
			cp.gameObject.SetActive(false);
		}

		GameObject fractured = Resources.Load<GameObject>("prop_fractured");
		// (x, z) pairs. Each prop has one coordinate on a road line, such as (0, 20) or (40, 20).
		float[] props = { 0, 20, 0, -20, 20, 0, -20, 0, 40, 20, -40, -20 };
		for (int i = 0; i < props.Length; i += 2)
		{
			GameObject prop = Ui.Go("prop_" + i / 2, t, props[i], 0f, props[i + 1]);
			Trigger(prop, new Vector3(1.5f, 2f, 1.5f));
			ColliderTriggerParticle hit = prop.AddComponent<ColliderTriggerParticle>();
			hit.nameParicle = "prop_hit";
			hit.posActive = prop.transform;
			prop.AddComponent<Prop>().fracturedPrefab = fractured;
		}
		// The map edge is x = 200. The 30-wide box covers x = 210 to 240.
		GameObject water = Ui.Go("Water", t, 225f, 0f, 0f);
		// Layer 4 is Unity's built-in Water layer.
		water.layer = 4;
		Trigger(water, new Vector3(30f, 4f, 80f));
		water.AddComponent<Water>();
	}

	static void Trigger(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		// Raising the centre by half the height makes the box stand on the ground from y = 0.
		box.center = new Vector3(0f, size.y * 0.5f, 0f);
	}
}
