/*
 * One challenge row: Init reads the user's saved level and count for this challenge type, then
 * draws the target, progress, description, claim state and reward icons. OnClick_Claim credits
 * cash rewards, advances the saved level or marks the last level claimed, saves, and re-runs Init
 * to show the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Challenge_Item : MonoBehaviour
{
    public Text txt_des;
    public Text txt_progress;
    public Image img_progress_bar;
    public Button btn_claim;
    public Image img_claimed;

    public UI_An_Item item_prefab;

    public Transform reward_container;

    ChallengeInfo info;

    ChallengeLevel challengeLvl;
    int curlevel;
    int curCount;

    public void Init(ChallengeInfo info_)
    {

        info = info_;

        ChallengeDataUser cdu = SingletonMono<ChallengeControl>.Instance.Get(info.type);
        curlevel = cdu.level;
        curCount = cdu.count;
        // The saved level indexes level_list directly, so it must stay below the list's length;
        // OnClick_Claim never raises it past the last index.
        challengeLvl = info.level_list[curlevel];

        // Progress bar
        float p = (float)curCount / challengeLvl.amount;
        // Capped for the bar only: a count of 7 against an amount of 5 fills the bar while the
        // text still reads 7/5.
        p = Mathf.Min(1,p);
        img_progress_bar.fillAmount = p;
        txt_progress.text = curCount + "/" + challengeLvl.amount;

        // Des
        txt_des.text = string.Format(info.des,challengeLvl.amount);
        // These types keep the amount-based description and progress set above.
        if(info.type == ChallengeType.ESCAPE|| // Escape trick
            info.type == ChallengeType.ENEMY_DOWN || // enemydown tric
            info.type == ChallengeType.DROP_DOWN|| // dropdown trick
            info.type == ChallengeType.CRASH){
        }else if(info.type == ChallengeType.PICK_CAR){
            // For PICK_CAR the level's nameID holds a car id, and progress is all or nothing: 1
            // once completed or claimed, otherwise 0.
            CarInfo carInfo = ResourceManager.Instance.GetCar(int.Parse(challengeLvl.nameID));
            txt_des.text = string.Format(info.des,carInfo.name);
            
            if(SingletonMono<ChallengeControl>.Instance.CheckChallengeCompleted(info) || cdu.isClaim){
                p = 1;
            }else{
                p = 0;
            }

            txt_progress.text = p + "/1";
            img_progress_bar.fillAmount = p;
        }

        // Btn claim
        btn_claim.interactable = false;
        btn_claim.gameObject.SetActive(true);
        img_claimed.gameObject.SetActive(false);
        // The button stays visible but disabled until progress is full; a claimed level swaps it
        // for the claimed mark.
        if(p >= 1){
            if(cdu.isClaim){
                btn_claim.gameObject.SetActive(false);
                img_claimed.gameObject.SetActive(true);
            }else{
                btn_claim.interactable = true;
            }
        }

        MyUtils.cleanChild(reward_container);
        foreach(Item_Amount ia in challengeLvl.reward_list){
            GameObject go = GameObject.Instantiate(item_prefab.gameObject,reward_container);
            UI_An_Item itemUI = go.GetComponent<UI_An_Item>();
            itemUI.Init(ia);
        }
    }

    public void OnClick_Claim()
    {
        UI_Manager.Show_PopUp_OK_With_Item_Amount("CONGRATULATION",challengeLvl.reward_list);
        // Process
        foreach(Item_Amount ia in challengeLvl.reward_list){
            if(ia.type == ItemType.CASH){
                GameData.Cash(ia.amount);
            }
        }

        SingletonMono<ChallengeControl>.Instance.Claim(info.type);
        ChallengeDataUser cdu = SingletonMono<ChallengeControl>.Instance.Get(info.type);
        // With three levels, claiming level 0 or 1 moves to the next level with isClaim reset;
        // claiming level 2 keeps level 2 and sets isClaim, so the row shows as claimed.
        if(cdu.level + 1 < info.level_list.Length){
            cdu.level = cdu.level + 1;
            cdu.isClaim = false;
        }
        else{
            cdu.isClaim = true;
        }
        GameData.Save();
        Init(info);
        UI_Manager.Refresh_Cash();

        SingletonMono<UI_Manager>.Instance.MainMenu_CheckAnyChallengeCompleted();
    }
}
