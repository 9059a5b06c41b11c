using UnityEngine;

/// <summary>
/// The car's engine: a looping clip on an AudioSource, silent until Resume, muted while the sound
/// switch is off.
/// </summary>
public class CarAudio : MonoBehaviour
{
	public AudioSource source;

	public AudioClip engineClip;

	public void Resume()
	{
		if (source == null)
		{
			source = base.gameObject.AddComponent<AudioSource>();
		}
		if (engineClip == null)
		{
			engineClip = Resources.Load<AudioClip>("car_engine");
		}
		source.clip = engineClip;
		source.loop = true;
		source.mute = !SoundManager.CanPlaySFX(false);
		if (!source.isPlaying && !SoundManager.isPause_SFX_InGame)
		{
			source.Play();
		}
	}

	public void StopSound()
	{
		if (source != null)
		{
			source.Stop();
		}
	}

	private void Update()
	{
		if (source != null)
		{
			source.mute = !SoundManager.CanPlaySFX(false);
		}
	}
}
