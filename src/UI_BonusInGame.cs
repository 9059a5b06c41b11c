/*
 * Pools floating bonus labels. Init pre-builds seven cash labels and one multiplier label under
 * this transform. Each Show call takes the first inactive label from the matching list, or creates
 * a new one when all are busy, then positions and activates it. A label is free again once its
 * GameObject is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_BonusInGame : MonoUIMenu
{
    public GameObject pf_bonus_cash;
    public GameObject pf_bonus_multiply;

    List<UI_BonusInGame_Item_Cash> listItemBonus_Cash = new List<UI_BonusInGame_Item_Cash>();
    /// <summary>
    /// Multiplier labels use the same component type, so the multiply prefab must also carry
    /// UI_BonusInGame_Item_Cash.
    /// </summary>
    List<UI_BonusInGame_Item_Cash> listItemBonus_multiply = new List<UI_BonusInGame_Item_Cash>();

    public override void Init()
    {
        base.Init();
        for(int i = 0;i < 7;i++){
            CreateItem_Cash(); 
        }
        CreateItem_multiply(); 
    }

    public void Show_Bonus_Cash(float value, Vector3 worldPos)
    {
        UI_BonusInGame_Item_Cash item = GetItem_Cash();
        item.SetUp_Cash(value,worldPos);
    }

    public void Show_Bonus_Multiply(float value, Vector3 worldPos)
    {
        UI_BonusInGame_Item_Cash item = GetItem_multiply();
        item.SetUp_Multiply(value,worldPos);
    }

    UI_BonusInGame_Item_Cash CreateItem_Cash()
    {
        GameObject go = GameObject.Instantiate(pf_bonus_cash,this.transform);
        UI_BonusInGame_Item_Cash item =  go.GetComponent<UI_BonusInGame_Item_Cash>();
        listItemBonus_Cash.Add(item);
        return item;
    }

    UI_BonusInGame_Item_Cash GetItem_Cash()
    {
        foreach(UI_BonusInGame_Item_Cash item in listItemBonus_Cash){
            // An inactive label counts as free; SetUp activates it, so it is not handed out again
            // until it is deactivated.
            if(!item.gameObject.activeInHierarchy){
                return item;
            }
        }
        return CreateItem_Cash();
    }

    UI_BonusInGame_Item_Cash CreateItem_multiply()
    {
        GameObject go = GameObject.Instantiate(pf_bonus_multiply,this.transform);
        UI_BonusInGame_Item_Cash item =  go.GetComponent<UI_BonusInGame_Item_Cash>();
        listItemBonus_multiply.Add(item);
        return item;
    }

    UI_BonusInGame_Item_Cash GetItem_multiply()
    {
        foreach(UI_BonusInGame_Item_Cash item in listItemBonus_multiply){
            if(!item.gameObject.activeInHierarchy){
                return item;
            }
        }
        return CreateItem_multiply();
    }
}
