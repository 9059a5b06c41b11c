/*
 * Pause menu that pauses sound effects and music while it is open and resumes them when it closes.
 * It also swaps the sound and music toggle icons to match SoundManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_PauseControl : MonoUIMenu
{
    public Image img_sfx;
    public Image img_mbg;

    public Sprite[] spr_sfx;
    public Sprite[] spr_mbg;

    public override void Show(bool b)
    {
        if (isShow != b)
        {
            if (b)
            {
                SoundManager.Pause_SFX_In_Game();
                SoundManager.Pause_MBG_Action();
                gameObject.SetActive(true);
            }
            else
            {
                SoundManager.Resume_SFX_In_Game();
                SoundManager.Resume_MBG_Action();
                SelfDestroy();
            }
            isShow = b;
        }
        // Runs on every call, even when the visible state does not change.
        RefreshSoundButton();
    }

    public void OnClick_Resume()
    {
        UI_Manager.Instance.OnClick_Resume();
    }

    public void OnClick_ReturnHome()
    {
        UI_Manager.Instance.OnClick_ReturnHome();
    }

    public void OnClick_SFX()
    {
        // The icon refresh comes after the toggle, so it shows the new setting.
        SoundManager.Instance.onOffSound();
        RefreshSoundButton();
        SoundManager.Play_Btn_Click();
    }

    public void OnClick_MBG()
    {
        SoundManager.Instance.onOffMusic();
        RefreshSoundButton();
        SoundManager.Play_Btn_Click();
    }

    public void RefreshSoundButton()
    {
        // Index 0 is the icon for on and index 1 the icon for off, so each array needs at least
        // two sprites.
        img_sfx.sprite = SoundManager.Instance.isSoundOn ? spr_sfx[0] : spr_sfx[1];
        img_mbg.sprite = SoundManager.Instance.isMusicOn ? spr_mbg[0] : spr_mbg[1];
    }
}
