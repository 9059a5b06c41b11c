/*
 * AudioSources are added to this object on first need, and clips are loaded from Resources once
 * and cached by name. Two music flags decide which loops RefreshMusic keeps running, and a third
 * flag holds the action loop where it was paused. In-game effects check CanPlaySFX(true), so both
 * the switch and the static pause flag silence them; button sounds check only the switch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sound effects on AudioSources of this object, with clips loaded from Resources by
/// name. The sound and music switches are kept in PlayerPrefs; in-game effects also fall silent
/// while paused.
/// </summary>
public class SoundManager : SingletonMono<SoundManager>
{
	private const string KEY_SOUND = "SoundOn";

	private const string KEY_MUSIC = "MusicOn";

	public static bool isPause_SFX_InGame;

	private AudioSource src_menu;

	private AudioSource src_action;

	private AudioSource src_ui;

	private AudioSource src_sfx;

	private AudioSource src_turbo;

	private bool isMenuMusic;

	private bool isActionMusic;

	private bool isActionPaused;

	private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public bool isSoundOn
	{
		get
		{
			// A missing key counts as on, so a fresh install starts with sound.
			return PlayerPrefs.GetInt(KEY_SOUND, 1) == 1;
		}
	}

	public bool isMusicOn
	{
		get
		{
			return PlayerPrefs.GetInt(KEY_MUSIC, 1) == 1;
		}
	}

	private void Start()
	{
		// The flag is static: a new scene starts unpaused.
		isPause_SFX_InGame = false;
	}

	/// <summary>
	/// Whether an effect may sound now; inGame effects also wait out the in-game pause.
	/// </summary>
	public static bool CanPlaySFX(bool inGame)
	{
		return PlayerPrefs.GetInt(KEY_SOUND, 1) == 1 && !(inGame && isPause_SFX_InGame);
	}

	public void onOffSound()
	{
		// The current value is read before the write, so 1 becomes 0 and 0 becomes 1; Save writes
		// it out at once.
		PlayerPrefs.SetInt(KEY_SOUND, isSoundOn ? 0 : 1);
		PlayerPrefs.Save();
		// This reads the new value. Turning sound off stops the effect and turbo sources but
		// leaves the music sources alone.
		if (!isSoundOn)
		{
			if (src_sfx != null)
			{
				src_sfx.Stop();
			}
			if (src_turbo != null)
			{
				src_turbo.Stop();
			}
		}
	}

	public void onOffMusic()
	{
		PlayerPrefs.SetInt(KEY_MUSIC, isMusicOn ? 0 : 1);
		PlayerPrefs.Save();
		RefreshMusic();
	}

	public static void PlayMusic_Menu(bool b)
	{
		SoundManager s = Instance;
		s.isMenuMusic = b;
		s.RefreshMusic();
	}

	public static void PlayMusic_Action(bool b)
	{
		SoundManager s = Instance;
		s.isActionMusic = b;
		// Starting or stopping action music clears any pause, so a paused loop is played again
		// from its start.
		s.isActionPaused = false;
		s.RefreshMusic();
	}

	public static void Pause_MBG_Action()
	{
		SoundManager s = Instance;
		// The flag is set first so that RefreshMusic leaves the paused loop in place instead of
		// replaying it.
		s.isActionPaused = true;
		if (s.src_action != null)
		{
			s.src_action.Pause();
		}
	}

	public static void Resume_MBG_Action()
	{
		SoundManager s = Instance;
		if (s.isActionPaused)
		{
			s.isActionPaused = false;
			// Unpausing first makes the source report playing, so RefreshMusic below does not
			// restart it. With music off, RefreshMusic stops it instead.
			if (s.src_action != null && s.isActionMusic && s.isMusicOn)
			{
				s.src_action.UnPause();
			}
			s.RefreshMusic();
		}
	}

	/// <summary>
	/// Pauses every scene sound but the music and the buttons (engines, sirens, effects).
	/// </summary>
	public static void Pause_SFX_In_Game()
	{
		isPause_SFX_InGame = true;
		foreach (AudioSource a in InGameSources())
		{
			a.Pause();
		}
	}

	public static void Resume_SFX_In_Game()
	{
		isPause_SFX_InGame = false;
		foreach (AudioSource a in InGameSources())
		{
			a.UnPause();
		}
	}

	/// <summary>
	/// Every scene sound but the music and the buttons.
	/// </summary>
	static IEnumerable<AudioSource> InGameSources()
	{
		SoundManager s = Instance;
		// Every AudioSource in the scene at call time, minus the three music and UI sources.
		// Fields not yet set are null and match no source.
		foreach (AudioSource a in Object.FindObjectsOfType<AudioSource>())
		{
			if (a != s.src_menu && a != s.src_action && a != s.src_ui)
			{
				yield return a;
			}
		}
	}

	public static void Play_Btn_Click()
	{
		PlayUI("btn_click");
	}

	public static void Play_Pistol_shot()
	{
		PlayUI("pistol_shot");
	}

	public static void Play_CarCollision(int level)
	{
		PlaySFX("car_collision_" + level);
	}

	public static void Play_Car_Explosion()
	{
		PlaySFX("car_explosion");
	}

	public static void Play_CheckPoint()
	{
		PlaySFX("checkpoint");
	}

	public static void Play_Gun_shot(GUNTYPE type)
	{
		PlaySFX("gun_" + type.ToString().ToLower());
	}

	public static void Play_Turbo(bool b)
	{
		SoundManager s = Instance;
		if (b && CanPlaySFX(true))
		{
			// The turbo loop has its own looping source, so it can be stopped without touching
			// other effects.
			AudioSource src = s.Source(ref s.src_turbo, true);
			src.clip = s.Clip("turbo_loop");
			src.Play();
		}
		else if (s.src_turbo != null)
		{
			s.src_turbo.Stop();
		}
	}

	public static void Play_Turbo_end()
	{
		PlaySFX("turbo_end");
	}

	private static void PlayUI(string name)
	{
		SoundManager s = Instance;
		if (CanPlaySFX(false))
		{
			s.Source(ref s.src_ui, false).PlayOneShot(s.Clip(name));
		}
	}

	private static void PlaySFX(string name)
	{
		SoundManager s = Instance;
		if (CanPlaySFX(true))
		{
			s.Source(ref s.src_sfx, false).PlayOneShot(s.Clip(name));
		}
	}

	private void RefreshMusic()
	{
		Music(ref src_menu, "music_menu", isMenuMusic);
		// While paused, the action loop is left alone unless music is off, in which case it is
		// stopped.
		if (!isActionPaused)
		{
			Music(ref src_action, "music_action", isActionMusic);
		}
		else if (!isMusicOn && src_action != null)
		{
			src_action.Stop();
		}
	}

	private void Music(ref AudioSource src, string name, bool on)
	{
		if (on && isMusicOn)
		{
			Source(ref src, true);
			// A source that is already playing keeps its clip, so a running loop is not restarted.
			if (!src.isPlaying)
			{
				src.clip = Clip(name);
				src.Play();
			}
		}
		else if (src != null)
		{
			src.Stop();
		}
	}

	private AudioSource Source(ref AudioSource src, bool loop)
	{
		if (src == null)
		{
			src = base.gameObject.AddComponent<AudioSource>();
			// Loop is set only when the source is made; later calls with another flag do not
			// change it.
			src.loop = loop;
		}
		return src;
	}

	private AudioClip Clip(string name)
	{
		AudioClip clip;
		if (!clips.TryGetValue(name, out clip))
		{
			clip = Resources.Load<AudioClip>(name);
			// A name with no clip caches null too, so the load is not retried.
			clips[name] = clip;
		}
		return clip;
	}
}
