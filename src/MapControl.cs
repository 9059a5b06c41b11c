using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map and everything on it. GamePlay drives it: the main car, traffic and the camera zoom
/// always; cops, the quest, bullets, the navigator, the camera follow, the busted clock and the play
/// clock only in play (in the menu GamePlay moves the camera itself).
/// </summary>
public class MapControl : SingletonMono<MapControl>
{
	public CarUserControl mainChar;
	public GizmobCell[] AllNodeOnMap;
	public CameraSpecialFollow camerafollow;
	public CameraSizeDependOnSpeedCar cameraSizeDependOnSpeedCar;
	public CopManager copManager;
	public CarNPCManager npcManager;
	public MainQuest mainQuest;
	public Navigator navigator_mainquest;
	public BulletManager bulletManager;
	public float distanceBusted = 8f;

	List<CopControl> listCopTouch = new List<CopControl>();
	bool isBusting;

	public override void UpdateGame()
	{
		mainChar.UpdateGame();
		npcManager.UpdateGame();
		if (GamePlay.IsStatePlay())
		{
			if (!mainChar.IsDie())
			{
				LogicGame.timePlay += Time.deltaTime;
			}
			copManager.UpdateGame();
			mainQuest.UpdateGame();
			bulletManager.UpdateGame();
			camerafollow.FixedUpdateGame();
			UpdateBusted();
		}
		cameraSizeDependOnSpeedCar.UpdateGame();
	}

	public override void FixedUpdateGame()
	{
		mainChar.FixedUpdateGame();
		npcManager.FixedUpdateGame();
		if (GamePlay.IsStatePlay())
		{
			copManager.FixedUpdateGame();
			mainQuest.FixedUpdateGame();
			bulletManager.FixedUpdateGame();
			camerafollow.FixedUpdateGame();
		}
		cameraSizeDependOnSpeedCar.FixedUpdateGame();
	}

	public override void LateUpdateGame()
	{
		mainChar.LateUpdateGame();
		npcManager.LateUpdateGame();
		if (GamePlay.IsStatePlay())
		{
			copManager.LateUpdateGame();
			mainQuest.LateUpdateGame();
			bulletManager.LateUpdateGame();
			if (navigator_mainquest.gameObject.activeSelf)
			{
				navigator_mainquest.LateUpdateGame();
			}
		}
		cameraSizeDependOnSpeedCar.LateUpdateGame();
	}

	/// <summary>
	/// The clock runs while a registered living cop is within distanceBusted of the slow main car.
	/// It is held on each frame of that and switched off once when it ends, so key Z still works.
	/// </summary>
	void UpdateBusted()
	{
		// A cop whose car went back to the pool keeps its entry; its car now has another rule.
		listCopTouch.RemoveAll(cop => cop.isDie || cop.control.AIControl != cop);
		bool b = false;
		if (!mainChar.IsDie() && mainChar.IsSlowSpeed())
		{
			foreach (CopControl cop in listCopTouch)
			{
				if (Vector3.Distance(cop.control.transform.position, mainChar.transform.position) < distanceBusted)
				{
					b = true;
					break;
				}
			}
		}
		if (b || isBusting)
		{
			SingletonMono<ClockBustedControl>.Instance.ToggleBusting(b);
		}
		isBusting = b;
	}

	public void CreateQuest()
	{
		mainQuest.CreateQuest();
		navigator_mainquest.Show(true);
	}

	public GizmobCell FindApointNearThis(Vector3 pos)
	{
		GizmobCell nearest = null;
		float min = float.MaxValue;
		foreach (GizmobCell node in AllNodeOnMap)
		{
			float d = Vector3.Distance(pos, node.transform.position);
			if (d < min)
			{
				min = d;
				nearest = node;
			}
		}
		return nearest;
	}

	public static CarUserControl GetMainPlayer()
	{
		return Instance.mainChar;
	}

	public static Vector3 getPosMainPlayer()
	{
		return Instance.mainChar.transform.position;
	}

	public bool IsPlayer(Transform t)
	{
		return mainChar != null && t.root == mainChar.transform;
	}

	public void RegisterTouchMainChar(CopControl cop)
	{
		if (!listCopTouch.Contains(cop))
		{
			listCopTouch.Add(cop);
		}
	}

	public void UnRegisterTouchMainChar(CopControl cop)
	{
		listCopTouch.Remove(cop);
	}

	/// <summary>
	/// Puts the chosen car's body on the main car when it shows another one.
	/// </summary>
	public void ChangeMainCarBody()
	{
		int id = GameData.userData.curIDCar;
		if (mainChar.carInfo == null || mainChar.carInfo.id != id)
		{
			mainChar.ChangeBodyCar(id);
		}
	}
}
