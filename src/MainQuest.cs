/*
 * Runs the checkpoint quest: picks a random checkpoint at a suitable distance from the player,
 * activates it and moves a focus marker there. When a checkpoint reports the player's arrival, a
 * coroutine plays slow motion, raises the score multiplier, heals 25% and requests the next quest.
 * Half a second later it grants one of four random bonuses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainQuest : MonoObjectGame {

	public MainQuestCheckPoint[] listCheckPoint;
	public Navigator navigator;
	public Transform focus_main_quest;
	[HideInInspector]
	public MainQuestCheckPoint curCheckPoint;



	void OnDrawGizmosSelected(){
		// Editor-only: when the list is empty, collects the checkpoint children and links each one
		// back to this quest.
		if(!Application.isPlaying)
		{
			if(listCheckPoint==null || listCheckPoint.Length==0)
			{
				listCheckPoint = GetComponentsInChildren<MainQuestCheckPoint>();

				foreach (var item in listCheckPoint)
				{
					item.mainQuest = this ;
				}
			}
		}
	}

	public MainQuestCheckPoint RandomCheckPoint(){
		MainQuestCheckPoint checkPoint = null;

		// Retries until it finds a checkpoint other than the current one strictly between 69 and
		// 250 units from the player. After 50 tries the distance is ignored, but it must still
		// differ from the current checkpoint.
		int maxTry = 50;
		while (true) {

			checkPoint = listCheckPoint[Random.Range(0,listCheckPoint.Length)];
			float d = Vector3.Distance(checkPoint.transform.position, MapControl.GetMainPlayer().transform.position);

			maxTry--;

			if (checkPoint != curCheckPoint && (d < 250 && d>69 || maxTry <=0) ) {
				break;
			}
			
		}
		return checkPoint ;
	}

	public void CreateQuest(){
		curCheckPoint = RandomCheckPoint();
		curCheckPoint.gameObject.SetActive(true);
		focus_main_quest.position = curCheckPoint.transform.position;
		focus_main_quest.gameObject.SetActive(true);
	}


	public override void UpdateGame()
	{
		base.UpdateGame();

		if(curCheckPoint != null)
		{
		}
	}

	public void UserArrivedCheckPoint(){
		StartCoroutine(Handle_UserArrivedCheckPoint());
	}
	IEnumerator Handle_UserArrivedCheckPoint()
    {
        yield return new WaitForSeconds(.1f);
        MyUtils.SmoothSlowMotion(0.1f, 0.25f, 0.5f, 0.2f);
        yield return new WaitForSeconds(.2f);

        // curCheckPoint is still the reached checkpoint here, so the popup appears there before
        // the next quest is created.
        LogicGame.PlusMultiply();
        UI_Manager.Popup_BonusInGame_Multiply(LogicGame.multiplyFactor , curCheckPoint.transform.position);

        CarUserControl mainChar = SingletonMono<MapControl>.Instance.mainChar;
        UI_Manager.Show_Notify("+25% HP",SingletonMono<ResourceManager>.Instance.ColorInGame[2]);
        mainChar.Plus25PercentHp();
        UI_Manager.SetHpRatio(mainChar.GetCurrentRatioHp());

        SingletonMono<MapControl>.Instance.CreateQuest();


        yield return new WaitForSeconds(.5f);
        // The int Random.Range excludes 4, so each of the cases 0–3 is equally likely.
        switch (Random.Range(0, 4))
        {
            case 0:
                UI_Manager.Show_Notify("+10% MAX HP", SingletonMono<ResourceManager>.Instance.ColorInGame[2]);
                mainChar.PlusMaxHP(0.1f);
                UI_Manager.SetHpRatio(mainChar.GetCurrentRatioHp());
                break;
            case 1:
                UI_Manager.Show_Notify("+2% SPEED", SingletonMono<ResourceManager>.Instance.ColorInGame[2]);
                mainChar.PlusSpeed(0.025f);
                break;
            case 2:
                UI_Manager.Show_Notify("+5% WEAPON DAMAGE", SingletonMono<ResourceManager>.Instance.ColorInGame[2]);
                mainChar.PlusGunDamage(0.05f);
                break;
            case 3:
                UI_Manager.Show_Notify("+5% NITRO COOLDOWN FASTER", SingletonMono<ResourceManager>.Instance.ColorInGame[2]);
                mainChar.PlusNitroCooldown(0.05f);
                break;
        }
    }
}
