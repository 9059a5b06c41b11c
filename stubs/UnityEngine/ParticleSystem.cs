// Stand-in for the Unity engine: a particle system's state (playing for its duration unless it loops, emission rate, emitted count).
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop = true;
		public bool playOnAwake = true;
		float rate = 10f;
		[NonSerialized] bool playing;
		[NonSerialized] float t;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public float time { get { return t; } }
		public int particleCount { get; private set; }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public MainModule main { get { return new MainModule(this); } }

		public void Play(bool withChildren = true) { Each(withChildren, p => { p.playing = true; p.t = 0f; }); }
		public void Stop(bool withChildren = true) { Each(withChildren, p => p.playing = false); }
		public void Clear(bool withChildren = true) { Each(withChildren, p => p.particleCount = 0); }
		public void Emit(int count) { particleCount += count; }

		void Each(bool withChildren, Action<ParticleSystem> a)
		{
			if (!withChildren) a(this);
			else foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) a(p);
		}

		internal override void Activated() { if (playOnAwake) Play(false); }
		internal override void Deactivated() { playing = false; }

		internal override void Tick()
		{
			if (!playing) return;
			t += Time.deltaTime;
			if (t >= duration)
			{
				if (loop) t -= duration;
				else playing = false;
			}
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;

			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }

			public MinMaxCurve rateOverTime
			{
				get { return new MinMaxCurve(ps.rate); }
				set { ps.rate = value.constant; }
			}
		}

		public struct MainModule
		{
			readonly ParticleSystem ps;

			internal MainModule(ParticleSystem ps) { this.ps = ps; }

			public float duration { get { return ps.duration; } set { ps.duration = value; } }
			public bool loop { get { return ps.loop; } set { ps.loop = value; } }
		}

		public struct MinMaxCurve
		{
			public float constant;

			public MinMaxCurve(float constant) { this.constant = constant; }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}
	}
}
