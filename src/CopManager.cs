/*
 * Manages the cop cars chasing the main car. Each frame it ticks or removes one cop, walking the
 * list from the end, while physics and late ticks reach every cop. A timer spawns new cops at
 * random road points near the screen edge while fewer than maxCop are alive. Destroy_All_Cop kills
 * living cops, and they are dropped later by the off-screen check.
 */
using System.Collections.Generic;
using UnityEngine;

public class CopManager : MonoObjectGame
{
	public List<CarUserControl> listCop = new List<CarUserControl>();

	/// <summary>
	/// Index of the next cop to tick in UpdateGame; -1 means restart from the last entry. With 3
	/// cops it runs 2, 1, 0, -1, so each cop gets UpdateGame once every Count frames.
	/// </summary>
	private int indexCopCarUpdate = -1;

	/// <summary>
	/// Only cops that are not dead count toward this cap; dead cops still in the list do not.
	/// </summary>
	private int maxCop = 5;

	public int CopTotalCur = 5;

	public float[] CopSpeedRatio = new float[8]
	{
		1f,
		1.2f,
		1.4f,
		1.6f,
		1.8f,
		2f,
		2.2f,
		2.4f
	};

	private float CopSpeedRatioCur = 1f;

	/// <summary>
	/// Each later spawn delay is drawn from [1, 2) seconds; the first spawn waits 3 seconds.
	/// </summary>
	private float timeDelaySpawnCop = 1f;

	private float timeDelaySpawnCopCur = 3f;

	public override void Init()
	{
	}

	public override void UpdateGame()
	{
		if (listCop.Count > 0)
		{
			// The index can pass the end after RemoveCop shrinks the list, so it is clamped back
			// to the last entry.
			if (indexCopCarUpdate == -1 || indexCopCarUpdate > listCop.Count - 1)
			{
				indexCopCarUpdate = listCop.Count - 1;
			}
			if (!MyUtils.CheckInScreen(listCop[indexCopCarUpdate].transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position, 1f))
			{
				RemoveCop(listCop[indexCopCarUpdate]);
			}
			else
			{
				listCop[indexCopCarUpdate].UpdateGame();
			}
			// Walking downward means a removal at this index does not shift entries still to be
			// visited.
			indexCopCarUpdate--;
		}
		int aliveCops = 0;
		foreach (CarUserControl item in listCop)
		{
			if (!item.IsDie())
			{
				aliveCops++;
			}
		}
		timeDelaySpawnCopCur -= Time.deltaTime;
		// The timer is reset only when a spawn is attempted, so at the cap it stays at or below
		// zero and a spawn follows on the first frame a cop is no longer alive.
		if (timeDelaySpawnCopCur <= 0f && aliveCops < maxCop)
		{
			timeDelaySpawnCopCur = UnityEngine.Random.Range(timeDelaySpawnCop, timeDelaySpawnCop + 1f);
			SpawnCop();
		}
	}

	public override void FixedUpdateGame()
	{
		foreach (CarUserControl item in listCop)
		{
			item.FixedUpdateGame();
		}
	}

	public override void LateUpdateGame()
	{
		foreach (CarUserControl item in listCop)
		{
			item.LateUpdateGame();
		}
	}

	public void SpawnCop()
	{
		// No cops are spawned once the main car is dead.
		if (SingletonMono<MapControl>.Instance.mainChar.IsDie())
		{
			return;
		}
		int count = 0;
		while (true)
		{
			count++;
			// Gives up after 400 tries; the spawn timer has already been reset, so the next
			// attempt waits a full delay.
			if (count > 400)
			{
				break;
			}
			// The integer Range excludes its upper bound, so any node in AllNodeOnMap can be picked.
			int index = UnityEngine.Random.Range(0, SingletonMono<MapControl>.Instance.AllNodeOnMap.Length);
			GizmobCell curNode = SingletonMono<MapControl>.Instance.AllNodeOnMap[index];
			// The point lies on the segment from the node to its first connection, so every node
			// needs at least one entry in connectList.
			Vector3 dir = (curNode.connectList[0].transform.position - curNode.transform.position).normalized;
			Vector3 finalPos = curNode.transform.position + dir * UnityEngine.Random.Range(0f, (curNode.connectList[0].transform.position - curNode.transform.position).magnitude);
			// A point is kept only if it fails the check with margin 0 and passes the check with
			// margin 0.4.
			if (MyUtils.CheckInScreen(finalPos, SingletonMono<MapControl>.Instance.mainChar.transform.position, 0f) || !MyUtils.CheckInScreen(finalPos, SingletonMono<MapControl>.Instance.mainChar.transform.position, 0.4f))
			{
				continue;
			}
			bool isFarFromCops = true;
			foreach (CarUserControl item in listCop)
			{
				// Dead cops still in the list also block spawns within 10 units.
				if (Vector3.Distance(finalPos, item.transform.position) < 10f)
				{
					isFarFromCops = false;
					break;
				}
			}
			if (isFarFromCops)
			{
				CarUserControl cop = PrefabGame.Get<CarUserControl>("CarControl");
				// Init runs before the position is set and the object is activated.
				cop.Init(TypeCarControl.Cop);
				cop.transform.position = finalPos;
				cop.gameObject.SetActive(true);
				listCop.Add(cop);
				break;
			}
		}
	}

	public void RemoveCop(CarUserControl cop)
	{
		listCop.Remove(cop);
		cop.SelfDestroy();
	}

	/// <summary>
	/// Kills every living cop through its AI but leaves them in the list; they are removed once
	/// they go off-screen. Cops already dead are not killed again.
	/// </summary>
	public void Destroy_All_Cop()
	{
		foreach (CarUserControl item in listCop)
		{
			if (!item.IsDie())
			{
				item.AIControl.Die();
			}
		}
	}
}
