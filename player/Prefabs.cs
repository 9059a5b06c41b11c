using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The prefabs the game loads by name (menus, cars and bodies, gunner, bars, bullet, effects),
/// each with the components the code looks up or binds. Each is built inactive, then registered.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// Scenes.Play loads UI_An_Item and prop_fractured by name, so this must run before it.
	/// </summary>
	public static void RegisterAll()
	{
		Menus();
		Register(CarControl());
		// The bound is inclusive: CarBody_main_0 to CarBody_main_10 make eleven bodies, against
		// ten CarBody_ and five Cop_.
		for (int i = 0; i <= 10; i++)
		{
			Register(Body("CarBody_main_" + i, false));
		}
		for (int i = 0; i < 10; i++)
		{
			Register(Body("CarBody_" + i, false));
		}
		for (int i = 0; i < 5; i++)
		{
			Register(Body("Cop_" + i, true));
		}
		Register(Gunner());
		GameObject follow = Ui.Root("follow");
		for (int i = 0; i < 4; i++)
		{
			// The four points are (-4,0,6), (4,0,6), (-4,0,-6) and (4,0,-6). That is front-left,
			// front-right, rear-left and rear-right, with +z as the front, as for the wheels in
			// Body.
			Ui.Go("follow_" + i, follow.transform, i % 2 == 0 ? -4f : 4f, 0f, i < 2 ? 6f : -6f);
		}
		Register(follow);
		GameObject hp = Ui.Root("Canvas_hp");
		hp.AddComponent<RectTransform>();
		hp.AddComponent<UI_AHpBar>().imgFullBar = Ui.Image("cop_hp", hp.transform, Color.red);
		Register(hp);
		GameObject bullet = Ui.Root("bullet");
		bullet.AddComponent<BulletControl>();
		Register(bullet);
		// This one is not pooled, so it gets no PoolParticle.
		Register(Fx("barrel_gun_fire", 0.1f, false, false));
		Register(Fx("Turbo_Particle", 1f, true, false));
		GameObject smoke = Fx("smoke_lowhp", 1f, true, false);
		smoke.AddComponent<ParticleFollow>();
		Register(smoke);
		foreach (string name in new[] { "relive_effect", "CarImpact_1", "explosive_car_1", "BurntGround", "smoke_1", "checkPoint_effect", "prop_hit" })
		{
			// Durations are 3 s for BurntGround, 0.5 s for CarImpact_1, 2 s for smoke_1 and 1.5 s
			// for the rest.
			Register(Fx(name, name == "BurntGround" ? 3f : name == "CarImpact_1" ? 0.5f : name == "smoke_1" ? 2f : 1.5f, false, true));
		}
		Register(Fractured());
	}

	static void Register(GameObject go)
	{
		Resources.Register(go.name, go);
	}

	/// <summary>A particle effect; pooled ones (PoolParticle) go back to the pool once stopped.</summary>
	static GameObject Fx(string name, float duration, bool loop, bool pooled)
	{
		GameObject go = Ui.Root(name);
		ParticleSystem ps = Ui.Particle(go, duration, loop);
		if (pooled)
		{
			// EffectManager plays and stops the effect through this field and skips both when it
			// is null.
			go.AddComponent<PoolParticle>().particle = ps;
		}
		return go;
	}

	static T Menu<T>(string name, UI type) where T : MonoUIMenu
	{
		GameObject go = Ui.Root(name);
		go.AddComponent<RectTransform>();
		T menu = go.AddComponent<T>();
		menu.UI_Type = type;
		menu.twa_content = Ui.Alpha(go, 0f, 1f, 0.3f, true);
		return menu;
	}

	/// <summary>
	/// Lets a menu or template be registered through its component.
	/// </summary>
	static void Register(Component c)
	{
		Register(c.gameObject);
	}

	static void Menus()
	{
		// Built first because the challenge entry template below keeps it as its item_prefab.
		UI_An_Item item = Item();

		UI_MainMenu main = Menu<UI_MainMenu>("UI_MainMenu", UI.Main);
		Transform box = Ui.Rect("container", main.transform);
		main.twA_Container = Ui.Alpha(box.gameObject, 0f, 1f, 1f);
		main.btn_play = Ui.Button("btn_play", box, main.OnClick_StartGame);
		main.btn_garage = Ui.Button("btn_garage", box, main.OnClick_Garage);
		main.challengeNotify = Ui.Text("challenge_badge", Ui.Button("btn_challenge", box, main.OnClick_Challenge).transform, "CHALLENGE COMPLETED!").gameObject;
		Ui.Button("btn_fb", box, main.OnClick_FB);
		Ui.Button("btn_invite", box, main.OnClick_FB_Invite);
		main.txt_rank = Ui.Text("txt_rank", main.transform);
		Register(main);

		UI_GarageControl g = Menu<UI_GarageControl>("UI_Garage", UI.Garage);
		Transform t = g.transform;
		g.car_container = Ui.Go("car_container", t);
		g.text_name_car = Ui.Text("txt_name_car", t);
		g.text_weapon = Ui.Text("txt_weapon", t);
		g.img_bar_speed = Ui.Image("bar_speed", t);
		g.img_bar_hp = Ui.Image("bar_hp", t);
		g.img_bar_att = Ui.Image("bar_att", t);
		g.go_lock = Ui.Image("img_lock", t).gameObject;
		g.img_lock_FB = Ui.Image("img_lock_FB", t);
		g.btn_left = Ui.Button("btn_left", t, g.OnClick_Arrow_left);
		g.btn_right = Ui.Button("btn_right", t, g.OnClick_Arrow_right);
		g.btn_buy = Ui.Button("btn_buy", t, g.OnClick_buy);
		g.text_price = Ui.Text("txt_price", g.btn_buy.transform);
		g.btn_drive = Ui.Button("btn_drive", t, g.OnClick_Drive);
		g.btn_likeFB = Ui.Button("btn_likeFB", t, g.OnClick_buy);
		g.btn_InviteFB = Ui.Button("btn_InviteFB", t, g.OnClick_buy);
		g.text_price_invite = Ui.Text("txt_invite", g.btn_InviteFB.transform);
		Ui.Button("btn_back", t, g.OnClick_Back);
		Register(g);

		UI_PopUpBox p = Menu<UI_PopUpBox>("UI_PopUp", UI.PopUp);
		t = p.transform;
		p.text_title = Ui.Text("txt_title", t);
		p.text_content = Ui.Text("txt_content", t);
		p.itemContainer = Ui.Rect("item_container", t);
		p.btn_yes = Ui.Button("btn_yes", t, p.OnClick_Yes);
		p.text_yes = Ui.Text("txt_yes", p.btn_yes.transform, "YES");
		p.btn_no = Ui.Button("btn_no", t, p.OnClick_No);
		p.text_no = Ui.Text("txt_no", p.btn_no.transform, "NO");
		p.btn_ok = Ui.Button("btn_ok", t, p.OnClick_OK);
		p.text_ok = Ui.Text("txt_ok", p.btn_ok.transform, "OK");
		p.btn_ok_FB = Ui.Button("btn_ok_FB", t, p.OnClick_Yes);
		Register(p);

		UI_EndGame e = Menu<UI_EndGame>("UI_EndGame", UI.EndGame);
		t = e.transform;
		Ui.Text("txt_title", t, "GAME OVER");
		e.txt_time = Count("TIME", t);
		e.txt_thing = Count("THINGS", t);
		e.txt_car = Count("CARS", t);
		e.txt_checkpoint = Count("CHECKPOINTS", t);
		e.txt_score = Count("SCORE", t);
		e.txt_cash = Count("CASH", t);
		e.txt_wrank = Ui.Text("txt_wrank", t, "WORLD RANK");
		// With no label this gives txt_rank, and the WORLD RANK text above stands in for the
		// label.
		e.txt_rank = Count(null, t);
		e.buttonHome = Ui.Button("btn_home", t, e.Onclick_Home);
		// The home button stays off and the ads button hidden until the clip's events below reach
		// them.
		e.buttonHome.interactable = false;
		e.buttonAds = Ui.Button("btn_ads", t, e.OnClick_video);
		e.buttonAds.gameObject.SetActive(false);
		// A 1.5 s clip. The show-text sound plays at 0.3, 0.6 and 0.9 s. Then wanted, ads and the
		// home button follow in the last hundredths, with EnableButtonHome on the final moment.
		Ui.Anim(e.gameObject, 1.5f, true, (0.3f, "Play_SFX_Show_text"), (0.6f, "Play_SFX_Show_text"), (0.9f, "Play_SFX_Show_text"),
			(1.48f, "Show_wanted"), (1.49f, "Show_Ads"), (1.5f, "EnableButtonHome"));
		Register(e);

		UI_Wanted w = Menu<UI_Wanted>("UI_Wanted", UI.Wanted);
		w.rTr_content = Ui.Rect("content", w.transform);
		t = w.rTr_content;
		Ui.Text("txt_wanted", t, "WANTED");
		w.stars = new Image[5];
		for (int i = 0; i < 5; i++)
		{
			w.stars[i] = Ui.Image("star_" + i, t);
		}
		w.clock = Ui.Rect("clock", t).gameObject;
		w.txt_time = Ui.Text("txt_time", w.clock.transform);
		w.btn_video = Ui.Button("btn_video", t, w.OnClick_video);
		Register(w);

		MonoUIMenu tutorial = Menu<MonoUIMenu>("UI_Tutorial", UI.Tutorial);
		Ui.Text("txt_tutorial", tutorial.transform, "DRIVE WITH THE JOYSTICK, HOLD TURBO FOR NITRO, REACH THE CHECKPOINTS");
		Ui.Button("btn_close", tutorial.transform, () => tutorial.Show(false));
		Register(tutorial);

		MonoUIMenu wait = Menu<MonoUIMenu>("UI_WaitScreen", UI.WaitScreen);
		Ui.Text("txt_wait", wait.transform, "PLEASE WAIT...");
		Register(wait);

		UI_InputName input = Menu<UI_InputName>("UI_InputName", UI.InputName);
		Ui.Text("txt_title", input.transform, "ENTER YOUR NAME");
		input.inputField = Ui.Rect("input_name", input.transform).gameObject.AddComponent<InputField>();
		Ui.Button("btn_continue", input.transform, input.OnClick_continue);
		Register(input);

		UI_FadeOut fade = Menu<UI_FadeOut>("UI_FadeOut", UI.FadeOut);
		Ui.Image("img_fade", fade.transform, Color.black);
		Register(fade);

		UI_WatchAdsGetLife life = Menu<UI_WatchAdsGetLife>("UI_WatchAdsGetLife", UI.WatchAdsGetLife);
		Ui.Text("txt_title", life.transform, "WATCH A VIDEO FOR ONE MORE LIFE?");
		Ui.Button("btn_watch", life.transform, life.OnClick_Watch);
		Ui.Button("btn_no", life.transform, life.OnClick_No);
		Register(life);

		UI_Challenge ch = Menu<UI_Challenge>("UI_Challenge", UI.Challenge);
		Ui.Text("txt_title", ch.transform, "CHALLENGES");
		ch.scroll_container = Ui.Rect("scroll_container", ch.transform);
		Ui.Button("btn_close", ch.transform, ch.OnClick_close);
		ch.entry_prefab = ChallengeItem(item);
		Register(ch);

		UI_PauseControl pause = Menu<UI_PauseControl>("UI_Pause", UI.Pause);
		t = pause.transform;
		Ui.Text("txt_title", t, "PAUSED");
		Ui.Button("btn_resume", t, pause.OnClick_Resume);
		Ui.Button("btn_home", t, pause.OnClick_ReturnHome);
		pause.img_sfx = Ui.Button("btn_sfx", t, pause.OnClick_SFX).GetComponent<Image>();
		pause.img_mbg = Ui.Button("btn_mbg", t, pause.OnClick_MBG).GetComponent<Image>();
		// Index 0 is the on sprite and index 1 the off sprite, in both arrays.
		pause.spr_sfx = new[] { new Sprite { name = "sfx_on" }, new Sprite { name = "sfx_off" } };
		pause.spr_mbg = new[] { new Sprite { name = "music_on" }, new Sprite { name = "music_off" } };
		Register(pause);
	}

	/// <summary>A label (when given) and the number under it that counts up.</summary>
	static UI_TextIncreaseAnimation Count(string label, Transform parent)
	{
		if (label != null)
		{
			// For example, TIME gives lbl_time here and txt_time below.
			Ui.Text("lbl_" + label.ToLower(), parent, label);
		}
		// A null label gives txt_rank.
		Text txt = Ui.Text("txt_" + (label ?? "rank").ToLower(), parent, "0");
		UI_TextIncreaseAnimation c = txt.gameObject.AddComponent<UI_TextIncreaseAnimation>();
		c.txt = txt;
		return c;
	}

	/// <summary>The reward line template (ResourceManager.pf_item_amount, challenge rewards).</summary>
	public static UI_An_Item Item()
	{
		GameObject go = Ui.Root("UI_An_Item");
		go.AddComponent<RectTransform>();
		UI_An_Item item = go.AddComponent<UI_An_Item>();
		// The amount text sits on the root itself, not on a child.
		item.txt_amount = go.AddComponent<Text>();
		Register(go);
		return item;
	}

	static UI_Challenge_Item ChallengeItem(UI_An_Item item)
	{
		GameObject go = Ui.Root("UI_Challenge_Item");
		go.AddComponent<RectTransform>();
		UI_Challenge_Item c = go.AddComponent<UI_Challenge_Item>();
		Transform t = go.transform;
		c.txt_des = Ui.Text("txt_des", t);
		c.txt_progress = Ui.Text("txt_progress", t);
		c.img_progress_bar = Ui.Image("progress_bar", t);
		c.reward_container = Ui.Rect("reward_container", t);
		c.btn_claim = Ui.Button("btn_claim", t, c.OnClick_Claim);
		c.img_claimed = Ui.Image("img_claimed", t);
		Ui.Text("txt_claimed", c.img_claimed.transform, "CLAIMED");
		c.item_prefab = item;
		Register(go);
		return c;
	}

	static GameObject CarControl()
	{
		GameObject go = Ui.Root("CarControl");
		go.tag = "car";
		CarUserControl car = go.AddComponent<CarUserControl>();
		car.transform = go.transform;
		go.AddComponent<Rigidbody>().mass = 1000f;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.75f, 0f);
		// The box is 2 wide, 1.5 high and 4 long. Its centre at 0.75 puts the bottom at the car's
		// origin.
		box.size = new Vector3(2f, 1.5f, 4f);
		car.agent = go.AddComponent<NavMeshAgent>();
		car.agent.speed = 20f;
		// Unity expects an agent and an obstacle not to be active on one object together, so the
		// agent starts off and the obstacle stays on.
		car.agent.enabled = false;
		car.navObstacle = go.AddComponent<NavMeshObstacle>();
		return go;
	}

	/// <summary>A car body: CarController on four wheels, its renderers and anchors; cops add the siren and light.</summary>
	static GameObject Body(string name, bool cop)
	{
		GameObject go = Ui.Root(name);
		Transform t = go.transform;
		CarController cc = go.AddComponent<CarController>();
		go.AddComponent<CarAudio>();
		cc.twC_getdamage = Ui.Tint(go, Color.red, Color.white, 0.3f);
		// Index 0 is the body and 1 to 4 are the wheels in FL, FR, RL, RR order. GetRange(1, 4)
		// below relies on that order.
		MeshRenderer[] renderers = new MeshRenderer[5];
		renderers[0] = Ui.Add<MeshRenderer>("body", t, 0f, 0.75f, 0f);
		WheelCollider[] wheels = new WheelCollider[4];
		string[] names = { "FL", "FR", "RL", "RR" };
		for (int i = 0; i < 4; i++)
		{
			// Wheels sit at x = ±0.8, with z = +1.3 for the front pair and -1.3 for the rear.
			wheels[i] = Ui.Add<WheelCollider>("WheelCollider_" + names[i], t, i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f);
			wheels[i].gameObject.AddComponent<WheelControl>().wheelTrail = Ui.Particle(Ui.Go("trail", wheels[i].transform), 1f, true);
			renderers[i + 1] = Ui.Add<MeshRenderer>("wheel_" + names[i], wheels[i].transform);
		}
		cc.listMeshRenderer = renderers;
		cc.matOriginal = new Material[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			// Each renderer gets its own material, also kept in matOriginal at the same index.
			renderers[i].sharedMaterial = cc.matOriginal[i] = new Material { name = renderers[i].name };
		}
		cc.listWheels = new System.Collections.Generic.List<MeshRenderer>(renderers).GetRange(1, 4);
		// The field is set by its name as a string, so renaming m_WheelColliders is not caught by
		// the compiler.
		Ui.Set(cc, "m_WheelColliders", wheels);
		cc.turbo_anchor = Ui.Go("turbo_anchor", t, 0f, 0.5f, -2.2f);
		Ui.Go("gunnerAnchor", t, 0f, 1.5f, 0f);
		if (cop)
		{
			go.AddComponent<CopSirenControl>();
			cc.particle_cop_light = Ui.Particle(Ui.Go("cop_light", t, 0f, 1.6f, 0f), 1f, true, true);
		}
		return go;
	}

	static GameObject Gunner()
	{
		GameObject go = Ui.Root("gunner");
		GunnerControl gc = go.AddComponent<GunnerControl>();
		gc.animator = go.AddComponent<Animator>();
		gc.animTransform = Ui.Go("anim", go.transform).transform;
		gc.twGetUp = Ui.Scale(gc.animTransform.gameObject, 0.01f, 1f, 0.2f);
		// One inactive model per GUNTYPE value, in enum order, so adding a value adds a gun.
		GUNTYPE[] types = (GUNTYPE[])System.Enum.GetValues(typeof(GUNTYPE));
		gc.listGun = new WeaponModel[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			WeaponModel wm = Ui.Add<WeaponModel>("gun_" + types[i], gc.animTransform);
			wm.gunType = types[i];
			wm.barrel = Ui.Go("barrel", wm.transform, 0f, 0f, 0.6f);
			wm.gameObject.SetActive(false);
			gc.listGun[i] = wm;
		}
		return go;
	}

	/// <summary>A smashed prop: a few loose chunks that FracturedDieTimer removes later.</summary>
	static GameObject Fractured()
	{
		GameObject go = Ui.Root("prop_fractured");
		FracturedDieTimer timer = go.AddComponent<FracturedDieTimer>();
		timer.listRigid = new Rigidbody[4];
		for (int i = 0; i < 4; i++)
		{
			// i / 2 is integer division. Chunks sit at x = ±0.3 and y = 0.5 or 1.1, a 2 x 2 stack.
			GameObject chunk = Ui.Go("chunk_" + i, go.transform, i % 2 * 0.6f - 0.3f, 0.5f + i / 2 * 0.6f, 0f);
			chunk.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
			Rigidbody rb = timer.listRigid[i] = chunk.AddComponent<Rigidbody>();
			rb.drag = 1f;
			rb.angularDrag = 1f;
			rb.maxDepenetrationVelocity = 10f;
		}
		return go;
	}
}
