using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Traffic: drives node to node along the road graph, avoiding U-turns where a node allows.
/// </summary>
public class NPCControl : CarBaseControl
{
	GizmobCell lastNode;
	GizmobCell nextNode;
	float arriveDistance = 3f;

	public NPCControl(CarUserControl control_)
	{
		control = control_;
		isMainCarNPC = control_ == SingletonMono<MapControl>.Instance.mainChar;
	}

	/// <summary>
	/// The car is placed on the segment from node to connectList[0], so that is where it heads.
	/// </summary>
	public override void Init(GizmobCell node)
	{
		lastNode = node;
		nextNode = node.connectList[0];
		Vector3 dir = nextNode.transform.position - control.transform.position;
		control.transform.rotation = Quaternion.Euler(0f, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0f);
	}

	public override void UpdateGame()
	{
		// Traffic leaves through the traffic manager once its death smoke is over (the base would
		// hand it to the cop manager, leaving it in the traffic list).
		if (isDie && !isMainCarNPC && particle_smoke != null && particle_smoke.particle.isStopped)
		{
			SingletonMono<MapControl>.Instance.npcManager.RemoveNPC(control);
		}
	}

	public override void FixedUpdateGame()
	{
		base.FixedUpdateGame();
		if (isDie || nextNode == null)
		{
			control.SetControl(0f, 0f);
		}
		else
		{
			Vector3 dir = nextNode.transform.position - control.transform.position;
			dir.y = 0f;
			if (dir.magnitude < arriveDistance)
			{
				PickNextNode();
				dir = nextNode.transform.position - control.transform.position;
				dir.y = 0f;
			}
			dir = dir.normalized;
			control.SetControl(dir.x, dir.z);
		}
		control.Move();
	}

	void PickNextNode()
	{
		List<GizmobCell> list = nextNode.connectList;
		GizmobCell node = lastNode;
		if (list.Count > 0)
		{
			int index = Random.Range(0, list.Count);
			node = list[index];
			if (node == lastNode && list.Count > 1)
			{
				node = list[(index + 1) % list.Count];
			}
		}
		lastNode = nextNode;
		nextNode = node;
	}

	public override void Die()
	{
		base.Die();
		if (!isMainCarNPC)
		{
			LogicGame.Die_NPC_Car(control.transform.position);
		}
	}
}
