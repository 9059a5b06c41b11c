using UnityEngine;

/// <summary>
/// A pooled particle effect: goes back to the pool by itself once its particle system has stopped.
/// </summary>
public class PoolParticle : MonoBehaviour
{
	public ParticleSystem particle;

	[HideInInspector]
	public Quaternion baseRotation;

	private void Awake()
	{
		if (particle == null)
		{
			particle = GetComponentInChildren<ParticleSystem>();
		}
		baseRotation = transform.localRotation;
	}

	private void Update()
	{
		if (particle == null || particle.isStopped)
		{
			EffectManager.PushIntoPool(this);
		}
	}
}
