using UnityEngine;

/// <summary>
/// A sound effect on one AudioSource playing one clip; muted while the sound switch is off.
/// </summary>
public class MonoSFX : MonoObjectGame
{
	public AudioSource source;

	public AudioClip clip;

	public override void Init()
	{
		if (source == null)
		{
			source = base.gameObject.AddComponent<AudioSource>();
		}
		source.clip = clip;
		if (SoundManager.CanPlaySFX(true))
		{
			source.Play();
		}
	}

	public virtual void Resume()
	{
		if (source != null && !source.isPlaying && SoundManager.CanPlaySFX(true))
		{
			source.Play();
		}
	}

	public virtual void Stop()
	{
		if (source != null)
		{
			source.Stop();
		}
	}

	protected void LateUpdate()
	{
		if (source != null)
		{
			source.mute = !SoundManager.CanPlaySFX(false);
		}
	}
}
