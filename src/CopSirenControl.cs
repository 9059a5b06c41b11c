/*
 * Plays a looping 3D siren on a cop. The cops rotate through three clips so that consecutive cops
 * differ, and stopped sirens are restarted while the main car is alive.
 */
using UnityEngine;

public class CopSirenControl : MonoSFX
{
	/// <summary>
	/// Shared by all instances; each Init takes the current value and advances it 1 → 2 → 3 → 1.
	/// </summary>
	private static int static_indexSiren = 1;

	private int indexSiren;

	public override void Init()
	{
		if (source == null)
		{
			source = base.gameObject.AddComponent<AudioSource>();
		}
		clip = Resources.Load<AudioClip>("police_siren_loop_" + static_indexSiren);
		source.clip = clip;
		source.loop = true;
		source.spatialBlend = 0.95f;
		source.minDistance = 5f;
		source.maxDistance = 50f;
		source.volume = 0.5f;
		// The integer Range excludes 5, so playback starts at a whole second from 0 to 4.
		source.time = UnityEngine.Random.Range(0, 5);
		source.enabled = true;
		indexSiren = static_indexSiren;
		if (static_indexSiren == 1)
		{
			static_indexSiren = 2;
		}
		else if (static_indexSiren == 2)
		{
			static_indexSiren = 3;
		}
		else if (static_indexSiren == 3)
		{
			static_indexSiren = 1;
		}
		if (base.transform.root.gameObject.activeInHierarchy && !SingletonMono<MapControl>.Instance.mainChar.IsDie())
		{
			source.Play();
		}
	}

	private void Update()
	{
		// The check runs only on frames divisible by 60. Then it plays a stopped siren if the main
		// car is alive, and otherwise stops it.
		if (base.transform.root.gameObject.activeInHierarchy && source && !source.isPlaying && !SoundManager.isPause_SFX_InGame && Time.frameCount % 60 == 0)
		{
			if (!SingletonMono<MapControl>.Instance.mainChar.IsDie())
			{
				source.Play();
			}
			else
			{
				source.Stop();
			}
		}
	}
}
