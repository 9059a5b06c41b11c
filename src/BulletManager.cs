using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled bullets and moves the live ones until they return to the pool.
/// </summary>
public class BulletManager : MonoObjectGame
{
	List<BulletControl> listBullet = new List<BulletControl>();

	public BulletControl Create(string name)
	{
		BulletControl bullet = PrefabGame.Get<BulletControl>(name);
		listBullet.Add(bullet);
		return bullet;
	}

	public override void UpdateGame()
	{
		for (int i = listBullet.Count - 1; i >= 0; i--)
		{
			listBullet[i].UpdateGame();
			if (!listBullet[i].gameObject.activeSelf)
			{
				listBullet.RemoveAt(i);
			}
		}
	}
}
