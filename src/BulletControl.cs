using UnityEngine;

/// <summary>
/// A bullet flying from the barrel to its target; on arrival it deals its damage and goes back to
/// the pool under its object name.
/// </summary>
public class BulletControl : MonoObjectGame
{
	public float speed = 80f;

	CarUserControl target;
	float damage;

	public void InitBullet(Transform anchor, CarUserControl target_, float damage_)
	{
		target = target_;
		damage = damage_;
		transform.position = anchor.position;
		transform.rotation = anchor.rotation;
	}

	public override void UpdateGame()
	{
		Vector3 dir = target.transform.position - transform.position;
		float step = speed * Time.deltaTime;
		if (dir.magnitude <= step)
		{
			if (damage > 0f && !target.IsDie() && target.gameObject.activeSelf)
			{
				target.GetDamage(damage);
			}
			PrefabGame.PushBackPool(gameObject, gameObject.name);
			return;
		}
		transform.rotation = Quaternion.LookRotation(dir);
		transform.position += dir.normalized * step;
	}
}
