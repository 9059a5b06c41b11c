/*
 * Drives the main menu screen. It starts hidden and locked, polls the GameSparks world rank into a
 * label, and unlocks its buttons and plays the container tween when ShowAnimation(true) runs.
 * Starting a game plays that tween in reverse and destroys the menu once the tween's duration has
 * passed. The garage button only deactivates the menu, so it can be shown again. Each time the
 * menu becomes visible it refreshes the challenge badge.
 */
using Facebook.Unity;
using GameSparks.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_MainMenu : MonoUIMenu
{
    public Button btn_play;
    public Button btn_garage;

    public TweenAlpha twA_Container;

    public Text txt_rank;

    /// <summary>
    /// Polls every half second while GetRank_World returns -1. A rank of 0 ends the loop with the
    /// label left empty, and any other value, such as 42, gives "RANK: 42".
    /// </summary>
    IEnumerator Get_WorldRank()
    {
        txt_rank.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        while (txt_rank.text == string.Empty)
        {
            if (GameSparksManager.GetRank_World() != -1)
            {
                if (GameSparksManager.GetRank_World() != 0)
                {
                    txt_rank.text = "RANK: " + GameSparksManager.GetRank_World().ToString();
                }
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        // The buttons start fully transparent and non-interactable until ShowBtnPlay(true) makes
        // them interactable.
        btn_play.GetComponent<MaskableGraphic>().color = MyUtils.SetAlphaThisColor(btn_play.GetComponent<MaskableGraphic>().color, 0f);
        btn_garage.GetComponent<MaskableGraphic>().color = MyUtils.SetAlphaThisColor(btn_garage.GetComponent<MaskableGraphic>().color, 0f);
        btn_garage.interactable = btn_play.interactable = false;

        StartCoroutine(Get_WorldRank());
    }

    public override void Show(bool b)
    {
        if (isShow != b)
        {
            if (b)
            {
                gameObject.SetActive(true);
                CheckAnyChallengeCompleted();
            }
            else
            {
                gameObject.SetActive(false);
            }
            isShow = b;
        }
    }

    public override void ShowAnimation(bool b)
    {
        if (b)
        {
            ShowBtnPlay(true);
        }
        else
        {
            ShowBtnPlay(false);
        }
    }

    void ShowBtnPlay(bool b)
    {
        btn_garage.interactable = btn_play.interactable = b;
        if (b)
        {
            // Showing uses a 1 second tween and hiding uses 0.3 seconds, which OnClick_StartGame
            // reuses as its destroy delay.
            twA_Container.duration = 1f;
            twA_Container.PlayForward();
        }
        else
        {
            twA_Container.duration = 0.3f;
            twA_Container.PlayReverse();
        }
    }

    public void OnClick_StartGame()
    {
        SoundManager.Play_Btn_Click();
        // Play is allowed only below the wanted cap. For example, wanted 2 with a max of 3 starts
        // play, while 3 of 3 shows the notice, shakes the wanted widget and opens its video
        // prompt.
        if (GameData.userData.wanted < GameData.userData.wanted_max)
        {
            ShowBtnPlay(false);
            // ShowBtnPlay(false) has just set the duration to 0.3, so the menu is destroyed once
            // the reverse tween has had time to finish.
            Invoke("SelfDisable", twA_Container.duration);
            GamePlay.Instance.SwitchState(STATE.Play);
        }
        else
        {
            UI_Manager.Show_Notify("YOUR WANTED LEVEL TOO HIGH !!!");
            UI_Manager.Instance.Wanted_Shake();
            UI_Manager.Instance.Wanted_AskAds();
        }
    }

    public void OnClick_Garage()
    {
        SoundManager.Play_Btn_Click();
        Show(false);
        GamePlay.Instance.ui_manager.Show_Garage();
    }

    public void OnClick_Challenge()
    {
        SoundManager.Play_Btn_Click();
        GamePlay.Instance.ui_manager.Show_Challenge();
    }

    public void OnClick_FB()
    {
        FacebookController.Instance.Login(null);
    }

    public void OnClick_FB_Invite()
    {
        FacebookController.Instance.Invite(null);
    }

    void SelfDisable()
    {
        Destroy(gameObject);
    }

    public GameObject challengeNotify;
    public void CheckAnyChallengeCompleted()
    {
        if (ChallengeControl.Instance.CheckAnyChallengeCompleted())
        {
            challengeNotify.SetActive(true);
        }
        else
        {
            challengeNotify.SetActive(false);
        }
    }
}
