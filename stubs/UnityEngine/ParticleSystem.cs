// Stand-in for the Unity engine: a particle system's state (plays on activation, stops after its duration unless it loops; emission rate; emitted count).
using System;

namespace UnityEngine;

public sealed class ParticleSystem : Component
{
	public float duration = 1f;
	public bool loop = true;
	public bool playOnAwake = true;
	float rate = 10f;
	[NonSerialized] float t = -1f;

	public bool isPlaying => t >= 0f;
	public bool isStopped => t < 0f;
	public int particleCount { get; private set; }
	public EmissionModule emission => new EmissionModule { ps = this };

	public void Play(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.t = 0f; }
	public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.t = -1f; }
	/// <summary>
	/// Emit only adds to this count, which nothing lowers and the emission rate never raises; in
	/// Unity particles die and the rate emits them.
	/// </summary>
	public void Emit(int count) { particleCount += count; }

	ParticleSystem[] Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

	internal override void Activated() { if (playOnAwake) t = 0f; }
	internal override void Deactivated() { t = -1f; }

	internal override void Tick()
	{
		if (t >= 0f) t += Time.deltaTime;
		if (t >= duration) t = loop ? t - duration : -1f;
	}

	public struct EmissionModule
	{
		internal ParticleSystem ps;

		public MinMaxCurve rateOverTime { get => new MinMaxCurve(ps.rate); set => ps.rate = value.constant; }
	}

	public struct MinMaxCurve
	{
		public float constant;

		public MinMaxCurve(float constant) { this.constant = constant; }
	}
}
