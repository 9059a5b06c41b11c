/*
 * Challenge list panel: Init adds one UI_Challenge_Item row to the scroll container for each entry
 * in ChallengeControl's list_Challenge and lets that row fill itself. Closing plays the click
 * sound and destroys the panel.
 */
using UnityEngine;

public class UI_Challenge : MonoUIMenu
{
    public UI_Challenge_Item entry_prefab;
    public Transform scroll_container;

    public override void Show(bool b)
    {
        if(isShow != b){
            if(b){
                this.gameObject.SetActive(true);
            }else{
                SelfDestroy();
            }

            isShow = b;
        }
    }
    public override void SelfDestroy()
    {
        base.SelfDestroy();
    }

    public override void Init()
    {
        base.Init();
        foreach(ChallengeInfo ci in SingletonMono<ChallengeControl>.Instance.list_Challenge){
            GameObject new_go = GameObject.Instantiate(entry_prefab.gameObject,scroll_container);
            UI_Challenge_Item entry = new_go.GetComponent<UI_Challenge_Item>();
            entry.Init(ci);
        }
    }

    /// <summary>
    /// Destroys the panel rather than hiding it, matching Show(false).
    /// </summary>
    public void OnClick_close()
    {
        SoundManager.Play_Btn_Click();
        SelfDestroy();
    }
}
