/*
 * Keeps a capped pool of NPC cars around the main character. Each frame, UpdateGame services only
 * one car, walking the list from its end toward its start. A car that fails the screen check with
 * margin 1.0 is removed; the others get their own UpdateGame. A 0.5 s timer tries a spawn whenever
 * the list is below 13 cars. FixedUpdateGame and LateUpdateGame run for every car on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarNPCManager : MonoObjectGame
{
    float timeDelaySpawnNPCCur = 0;
    public List<CarUserControl> listNPCCar = new List<CarUserControl>();
    int maxNPC = 13;

    int indexNPCCarUpdate = -1;
    float timeDelaySpawnNPC = 0.5f;

    public override void Init()
    {
    }

    public override void UpdateGame()
    {
        if (listNPCCar.Count > 0)
        {
            // The index restarts at the last element when it has run past the front (-1) or points
            // beyond a list that removals have shrunk. Example with 5 cars: frames service indices
            // 4, 3, 2, 1, 0, then wrap back to 4, so each car updates once every Count frames.
            if (indexNPCCarUpdate == -1 || indexNPCCarUpdate > listNPCCar.Count - 1)
            {
                indexNPCCarUpdate = listNPCCar.Count - 1;
            }

            // RemoveNPC also attempts a spawn, so the pool refills as cars drop off.
            if (!MyUtils.CheckInScreen(listNPCCar[indexNPCCarUpdate].transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position, 1.0f))
            {
                RemoveNPC(listNPCCar[indexNPCCarUpdate]);
            }
            else
            {
                listNPCCar[indexNPCCarUpdate].UpdateGame();
            }

            // Stepping downward after a removal skips nothing, because removing index i only
            // shifts the elements after i.
            indexNPCCarUpdate -= 1;
        }

        timeDelaySpawnNPCCur -= Time.deltaTime;
        // The timer is reset only when a spawn is attempted. While the list is full it keeps
        // sinking below zero, so a spawn is attempted on the first frame the count drops.
        if (timeDelaySpawnNPCCur <= 0 && (listNPCCar.Count < maxNPC))
        {
            timeDelaySpawnNPCCur = timeDelaySpawnNPC;
            SpawnNPCCar();
        }
    }

	public override void FixedUpdateGame()
	{
        foreach(CarUserControl userContr in listNPCCar)
        {
            userContr.FixedUpdateGame();
        }
	}

	public override void LateUpdateGame()
	{
        foreach (CarUserControl userContr in listNPCCar)
        {
            userContr.LateUpdateGame();
        }
	}

    void SpawnNPCCar()
    {
        if (SingletonMono<MapControl>.Instance.AllNodeOnMap.Length == 0)
            return;

        int count = 0;
        // Gives up silently after 200 random picks that fail the placement checks.
        while (true)
        {
            count += 1;
            if (count > 200)
                return;
            // The int overload of Random.Range excludes the max, so any node in AllNodeOnMap can
            // be picked.
            int index = UnityEngine.Random.Range(0, SingletonMono<MapControl>.Instance.AllNodeOnMap.Length);
            var curNode = SingletonMono<MapControl>.Instance.AllNodeOnMap[index];
            // The car is placed on the segment from the chosen node toward its first connected
            // node, at a random distance along it.
            Vector3 preDir = curNode.connectList[0].transform.position - curNode.transform.position;
            Vector3 dir = (preDir).normalized;
            // Example: node at (0,0,0) with its connection at (10,0,0) gives preDir length 10, so
            // the car lands anywhere from x=0 to x=10.
            Vector3 finalPos = curNode.transform.position + dir * UnityEngine.Random.Range(0, preDir.magnitude);

            // Accepts only points that fail the screen check with margin 0 but pass it with margin
            // 1, a band just outside the visible area.
            if (MyUtils.CheckInScreen(finalPos, SingletonMono<MapControl>.Instance.mainChar.transform.position, 0.0f) == false
                && MyUtils.CheckInScreen(finalPos, SingletonMono<MapControl>.Instance.mainChar.transform.position, 1.0f) == true)
            {
                bool checkPosOwnCar = true;
                foreach (CarUserControl userControl in listNPCCar)
                {
                    // New NPCs must be at least 12 units from every existing NPC.
                    if (Vector3.Distance(finalPos, userControl.transform.position) < 12f)
                    {
                        checkPosOwnCar = false;
                        break;
                    }
                }
                if (checkPosOwnCar)
                {
                    var carCtrl = PrefabGame.Get<CarUserControl>("CarControl");
                    carCtrl.GetComponent<Transform>().position = finalPos;
                    carCtrl.gameObject.SetActive(true);
                    carCtrl.Init(TypeCarControl.NPC);
                    carCtrl.InitNPC(curNode);
                    listNPCCar.Add(carCtrl);
                    break;
                }
            }
        }
    }

    public void RemoveNPC(CarUserControl npc)
    {
        // The spawn runs before the removal, so the outgoing car still counts in the 12-unit
        // spacing check.
        SpawnNPCCar();

        listNPCCar.Remove(npc);
        npc.SelfDestroy();
    }
}
