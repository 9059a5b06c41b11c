/*
 * Create, which the burst and rotation helpers both call, takes a copy from PrefabGame, resets and
 * then sets its rotation, places it and plays it. PushIntoPool stops the particle and files the
 * object back under its name.
 */
using UnityEngine;

/// <summary>
/// Places pooled particle effects by name; nothing is made for a spot off screen.
/// </summary>
public static class EffectManager
{
	public static PoolParticle Create(string name, Vector3 pos, Vector3 mainPos, Quaternion? rotation = null, Transform parent = null)
	{
		// Margin 0.2 gives half-extents of 28.8 in x and 50.4 in z around mainPos.
		if (!MyUtils.CheckInScreen(pos, mainPos, 0.2f))
		{
			return null;
		}
		PoolParticle p = PrefabGame.Get<PoolParticle>(name, parent);
		if (p == null)
		{
			return null;
		}
		// A reused copy keeps its last rotation, so the prefab's local one is restored first.
		p.transform.localRotation = p.baseRotation;
		if (rotation.HasValue)
		{
			p.transform.rotation = rotation.Value;
		}
		p.transform.position = pos;
		if (p.particle != null)
		{
			p.particle.Play();
		}
		return p;
	}

	public static PoolParticle CreateWithBurst(string name, Vector3 pos, Vector3 mainPos, int count)
	{
		PoolParticle p = Create(name, pos, mainPos);
		if (p != null && p.particle != null)
		{
			p.particle.Emit(count);
		}
		return p;
	}

	public static PoolParticle CreateWithRotation(string name, Vector3 pos, Vector3 mainPos, Quaternion rot)
	{
		return Create(name, pos, mainPos, rot);
	}

	public static void PushIntoPool(PoolParticle p)
	{
		if (p == null)
		{
			return;
		}
		if (p.particle != null)
		{
			p.particle.Stop();
		}
		PrefabGame.PushBackPool(p.gameObject, p.name);
	}
}
