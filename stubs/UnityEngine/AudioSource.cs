// Stand-in for the Unity engine: an audio source's state; clips play for their length in unscaled time (no sound device).
using System;

namespace UnityEngine;

public sealed class AudioSource : Behaviour
{
	public AudioClip clip;
	public bool loop;
	public bool mute;
	public bool playOnAwake = true;
	public float volume = 1f;
	public float pitch = 1f;
	public float spatialBlend;
	public float minDistance = 1f;
	public float maxDistance = 500f;
	[NonSerialized] bool playing, paused;
	[NonSerialized] float pos, oneShots;

	public float time { get => pos; set => pos = value; }
	public bool isPlaying => (playing && !paused) || oneShots > 0f;

	public void Play()
	{
		if (!isActiveAndEnabled) return;
		playing = true;
		paused = false;
	}

	public void Stop()
	{
		playing = paused = false;
		pos = oneShots = 0f;
	}

	public void Pause() { paused = playing; }
	public void UnPause() { paused = false; }

	/// <summary>
	/// volumeScale is ignored in this stub, unlike Unity, which scales the one-shot's loudness by
	/// it; only the longest pending clip length is kept.
	/// </summary>
	public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
	{
		if (isActiveAndEnabled && clip != null) oneShots = Math.Max(oneShots, clip.length);
	}

	internal override void OnEnabled() { if (playOnAwake && clip != null) Play(); }
	internal override void OnDisabled() { Stop(); }

	internal override void Tick()
	{
		float dt = Time.unscaledDeltaTime * Math.Abs(pitch);
		oneShots = Math.Max(0f, oneShots - dt);
		if (!playing || paused) return;
		pos += dt;
		float len = clip != null ? clip.length : 0f;
		if (pos < len) return;
		if (loop && len > 0f) pos %= len;
		else if (!loop) { playing = false; pos = 0f; }
	}
}
