/*
 * Central UI hub kept as a single scene instance. It holds the in-scene HUD widgets (cash,
 * multiplier, notices, HP, turbo, pause button) and creates full-screen menus on demand from
 * prefabs found in Resources. Each menu field caches one instance: the first request looks up the
 * prefab by its UI type, instantiates it, calls Init once and then Show(true), and later requests
 * reuse the cached copy. Init must run before any menu is requested, because the prefab list is
 * filled there. Most helpers are static and reach the widgets through Instance, and the SetUpFor*
 * methods switch the HUD between the menu, end-of-game and play layouts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Manager : SingletonMono<UI_Manager>
{
    public MonoUIMenu[] listMenu;
    public MonoUIMenu[] listPrefabMenu;

    private MonoUIMenu lastUIShow;
    private MonoUIMenu curUIShow;

    /// <summary>
    /// These are lazily created menu instances. A menu object that has been destroyed compares
    /// equal to null under Unity's object equality, so the next request builds a fresh copy from
    /// its prefab.
    /// </summary>
    private MonoUIMenu ui_main;
    private MonoUIMenu ui_garage;
    private MonoUIMenu ui_pause;
    private MonoUIMenu ui_popup;
    private MonoUIMenu ui_endGame;
    private MonoUIMenu ui_waitScreen;
    private MonoUIMenu ui_wanted;
    private MonoUIMenu ui_tutorial;
    private MonoUIMenu ui_inputName;
    private MonoUIMenu ui_fadeout;
    private MonoUIMenu ui_watchadsgetlife;
    private MonoUIMenu ui_Challenge;

    public UI_CashControl ui_cash;
    public UI_Multiply ui_multiply;
    public UI_Notify ui_notify;
    public UI_HpBarControl ui_mainchar_hp;

    public UI_BonusInGame ui_bonusInGame;
    public UI_Turbo ui_turbo;

    public TweenAlpha tw_pov;

    public GameObject InputCanvas;
    public UI_GunControl ui_gun;
    public GameObject ui_mainstat;

    public Button btn_pause;

    UI mainUI = UI.Main;

    public void Init()
    {
        // An empty path loads every MonoUIMenu found in any Resources folder. GetUIPrefab searches
        // this array, so it has nothing to return until Init runs.
        listPrefabMenu = Resources.LoadAll<MonoUIMenu>(string.Empty);
        // The notify widget lives in the scene and needs its item pool built before the first
        // Show_Notify call.
        ui_notify.Init();
    }

    /// <summary>
    /// Hides cash, the pause button, turbo, the stats panel and InputCanvas for the main-menu
    /// layout.
    /// </summary>
    public static void SetUpForMainMenu()
    {
        Show_Cash(false);
        Show_BtnPause(false);
        Show_Turbo(false);
        UI_Manager.Instance.ui_mainstat.SetActive(false);
        UI_Manager.Instance.InputCanvas.SetActive(false);


    }
    /// <summary>
    /// This is the same as the main-menu layout, except the cash display is left as it is.
    /// </summary>
    public static void SetUpForEndGame1()
    {
        Show_BtnPause(false);
        Show_Turbo(false);
        UI_Manager.Instance.ui_mainstat.SetActive(false);
        UI_Manager.Instance.InputCanvas.SetActive(false);


    }
    /// <summary>
    /// The play layout turns all of these back on.
    /// </summary>
    public static void SetUpForPlayScene()
    {
        Show_Cash(true);
        Show_BtnPause(true);
        Show_Turbo(true);
        UI_Manager.Instance.InputCanvas.SetActive(true);
        UI_Manager.Instance.ui_mainstat.SetActive(true);

    }

    public static void Popup_BonusInGame_Cash(float value, Vector3 worldPos)
    {
        UI_Manager.Instance.ui_bonusInGame.Show_Bonus_Cash(value, worldPos);
    }

    public static void Popup_BonusInGame_Multiply(float value, Vector3 worldPos)
    {
        UI_Manager.Instance.ui_bonusInGame.Show_Bonus_Multiply(value, worldPos);
    }

    public static void Show_FadeOut()
    {
        if (UI_Manager.Instance.ui_fadeout == null)
        {
            // The menu is created on first use and cached, so later calls only call Show(true) on
            // the existing instance.
            var pf = UI_Manager.Instance.GetUIPrefab(UI.FadeOut);
            if (pf != null)
            {
                UI_Manager.Instance.ui_fadeout = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                UI_Manager.Instance.ui_fadeout.Init();
            }
        }
        UI_Manager.Instance.ui_fadeout.Show(true);
    }

    public static void Show_WatchAdsGetLife()
    {
        if (UI_Manager.Instance.ui_watchadsgetlife == null)
        {
            var pf = UI_Manager.Instance.GetUIPrefab(UI.WatchAdsGetLife);
            if (pf != null)
            {
                UI_Manager.Instance.ui_watchadsgetlife = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                UI_Manager.Instance.ui_watchadsgetlife.Init();
            }
        }
        UI_Manager.Instance.ui_watchadsgetlife.Show(true);
    }

    public static void Show_WaitScreen()
    {
        if (UI_Manager.Instance.ui_waitScreen == null)
        {
            var pf = UI_Manager.Instance.GetUIPrefab(UI.WaitScreen);
            if (pf != null)
            {
                UI_Manager.Instance.ui_waitScreen = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                UI_Manager.Instance.ui_waitScreen.Init();
            }
        }
        UI_Manager.Instance.ui_waitScreen.Show(true);
    }

    public static void Close_WaitScreen()
    {
        // Does nothing if the wait screen was never created.
        if (UI_Manager.Instance.ui_waitScreen != null)
        {
            UI_Manager.Instance.ui_waitScreen.Show(false);
        }
    }

    public static void Show_EndGame()
    {
        if (UI_Manager.Instance.ui_endGame == null)
        {
            var pf = UI_Manager.Instance.GetUIPrefab(UI.EndGame);
            if (pf != null)
            {
                UI_Manager.Instance.ui_endGame = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                UI_Manager.Instance.ui_endGame.Init();
            }
        }
        UI_Manager.Instance.ui_endGame.Show(true);
    }

    /// <summary>
    /// With b false, the main menu itself is left untouched; only the wanted widget is animated out
    /// and its clock stopped.
    /// </summary>
    public void Show_MainMenu(bool b = true)
    {
        if (b)
        {
            if (ui_main == null)
            {
                var pf = GetUIPrefab(UI.Main);
                if (pf != null)
                {
                    ui_main = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                    ui_main.Init();
                }
            }
            ui_main.Show(true);
            // Switching the main camera on and reactivating the wanted object undo what
            // Show_Garage switches off.
            GamePlay.Instance.SetMainCamera(true);

            if (ui_wanted != null)
            {
                ui_wanted.gameObject.SetActive(true);
            }
        }
        else
        {
            Show_Wanted(false);
        }
    }

    /// <summary>
    /// Order matters here. Show_MainMenu creates the menu before ShowAnimation unlocks its buttons,
    /// and Show_Wanted creates the wanted widget before it is cast to UI_Wanted to start its clock.
    /// </summary>
    public void Show_MainMenu_Openning()
    {
        Show_MainMenu();
        ui_main.ShowAnimation(true);
        
        Show_Wanted(true);
        (ui_wanted as UI_Wanted).Show_Clock(true);
        // Requests a banner and a rewarded video through AdsControl, then shows cash with the
        // saved balance rather than the gameplay score.
        AdsControl.Instance.RequestBanner();
        AdsControl.Instance.RequestRewardBasedVideo();
        Show_Cash(true);
        Refresh_Cash();
    }

    /// <summary>
    /// Hiding needs the wanted widget to exist already, since only the show branch creates it.
    /// </summary>
    public void Show_Wanted(bool b = true)
    {
        if (b)
        {
            if (ui_wanted == null)
            {
                var pf = GetUIPrefab(UI.Wanted);
                if (pf != null)
                {
                    ui_wanted = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                    ui_wanted.Init();
                }
            }
            ui_wanted.Show(true);
            ui_wanted.ShowAnimation(true);
        }
        else
        {
            ui_wanted.ShowAnimation(false);
            (ui_wanted as UI_Wanted).Show_Clock(false);
        }
    }

    /// <summary>
    /// This helper and the wanted helpers below it cast the cached menu to UI_Wanted, and they need
    /// Show_Wanted(true) to have created it first.
    /// </summary>
    public void Wanted_TurnClock(bool b)
    {
        (ui_wanted as UI_Wanted).Turn_Clock(b);
    }

    public void Wanted_EndGamePlusStar()
    {
        (ui_wanted as UI_Wanted).EndGamePlusStar();
    }

    public void Wanted_Shake()
    {
        (ui_wanted as UI_Wanted).Shake();
    }

    public void Wanted_AskAds()
    {
        (ui_wanted as UI_Wanted).OnClick_video();
    }

    public void Show_Tutorial()
    {
        if (ui_tutorial == null)
        {
            var pf = GetUIPrefab(UI.Tutorial);
            if (pf != null)
            {
                ui_tutorial = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                ui_tutorial.Init();
            }
        }
        ui_tutorial.Show(true);
    }

    public void Show_Challenge()
    {
        if (ui_Challenge == null)
        {
            var pf = GetUIPrefab(UI.Challenge);
            if (pf != null)
            {
                ui_Challenge = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                ui_Challenge.Init();
            }
        }
        ui_Challenge.Show(true);
    }

    public void Show_Garage()
    {
        if (ui_garage == null)
        {
            var pf = GetUIPrefab(UI.Garage);
            if (pf != null)
            {
                ui_garage = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                ui_garage.Init();
            }
        }
        ui_garage.Show(true);
        Show_Cash(true);
        // Hides the wanted widget and switches off the main camera; Show_MainMenu switches both
        // back.
        ui_wanted.gameObject.SetActive(false);
        GamePlay.Instance.SetMainCamera(false);
    }

    public void Show_InputName()
    {
        if (ui_inputName == null)
        {
            var pf = GetUIPrefab(UI.InputName);
            if (pf != null)
            {
                ui_inputName = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                ui_inputName.Init();
            }
        }
        ui_inputName.Show(true);
    }

    /// <summary>
    /// All popup variants share one ui_popup instance. Each call resets it and fills it anew, so a
    /// second request replaces the content and callbacks of a box that is already open.
    /// </summary>
    public void Show_PopUp_YESNO(string title, string des, Callback callback_yes = null, Callback callback_no = null, string yes = "YES", string no = "NO")
    {
        if (ui_popup == null)
        {
            var pf = GetUIPrefab(UI.PopUp);
            if (pf != null)
            {
                ui_popup = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                ui_popup.Init();
            }
        }

        (ui_popup as UI_PopUpBox).Show_Yes_No(title, des, callback_yes, callback_no, yes, no);
    }

    /// <summary>
    /// Same as Show_PopUp_YESNO, but the box also shows its Facebook button instead of OK.
    /// </summary>
    public void Show_PopUp_YESNO_FB(string title, string des, Callback callback_yes = null, Callback callback_no = null, string yes = "YES", string no = "NO")
    {
        if (ui_popup == null)
        {
            var pf = GetUIPrefab(UI.PopUp);
            if (pf != null)
            {
                ui_popup = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                ui_popup.Init();
            }
        }

        (ui_popup as UI_PopUpBox).Show_Yes_No_FB(title, des, callback_yes, callback_no, yes, no);
    }

    public static void Show_PopUp_OK(string title, string des, Callback callback_ok = null, string ok = "OK")
    {
        if (UI_Manager.Instance.ui_popup == null)
        {
            var pf = UI_Manager.Instance.GetUIPrefab(UI.PopUp);
            if (pf != null)
            {
                UI_Manager.Instance.ui_popup = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                UI_Manager.Instance.ui_popup.Init();
            }
        }

        (UI_Manager.Instance.ui_popup as UI_PopUpBox).Show_OK(title, des, callback_ok, ok);
    }

    /// <summary>
    /// Lists one entry per Item_Amount inside the popup's item container, with the description text
    /// left empty.
    /// </summary>
    public static void Show_PopUp_OK_With_Item_Amount(string title, Item_Amount[] list_item, Callback callback_ok = null, string ok = "OK")
    {
        if (UI_Manager.Instance.ui_popup == null)
        {
            var pf = UI_Manager.Instance.GetUIPrefab(UI.PopUp);
            if (pf != null)
            {
                UI_Manager.Instance.ui_popup = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                UI_Manager.Instance.ui_popup.Init();
            }
        }

        (UI_Manager.Instance.ui_popup as UI_PopUpBox).Show_OK_With_Item_Amount(title, list_item, callback_ok, ok);
    }

    /// <summary>
    /// A linear search that returns the first prefab whose UI_Type matches, so with duplicates the
    /// first one loaded wins. Returns null when nothing matches.
    /// </summary>
    MonoUIMenu GetUIPrefab(UI uiType)
    {
        foreach (var item in listPrefabMenu)
        {
            if (item.UI_Type == uiType)
            {
                return item;
            }
        }
        return null;
    }

    void SwitchUI(UI ui)
    {

    }

    public static void Show_Cash(bool b)
    {
        UI_Manager.Instance.ui_cash.Show(b);
    }

    public static void Show_Multiply(bool b)
    {
        UI_Manager.Instance.ui_multiply.Show(b);
    }

    /// <summary>
    /// During play the cash widget shows the running score, truncated to an int; for example,
    /// 1234.9 becomes 1234.
    /// </summary>
    public static void Refresh_GameplayScore()
    {
        UI_Manager.Instance.ui_cash.RefreshCash((int)LogicGame.totalScore);
    }

    /// <summary>
    /// Outside play the widget shows the saved cash balance instead.
    /// </summary>
    public static void Refresh_Cash()
    {
        UI_Manager.Instance.ui_cash.RefreshCash(GameData.userData.cash);
    }

    public static void Refresh_Multiply()
    {
        // A factor of exactly 1 blanks the multiplier text. See UI_Multiply.RefreshMultiply.
        UI_Manager.Instance.ui_multiply.RefreshMultiply(LogicGame.multiplyFactor);
    }

    public static void Show_BtnPause(bool b)
    {
        UI_Manager.Instance.btn_pause.gameObject.SetActive(b);
    }

    public static void Refresh_GunStatus(float ratio, bool immediately = false)
    {
    }

    /// <summary>
    /// Sound effects are paused before the pause menu opens, its own Show(true) also pauses the
    /// music, and GamePlay.Pause runs last.
    /// </summary>
    public void OnClick_Pause()
    {
        SoundManager.Play_Btn_Click();
        SoundManager.Pause_SFX_In_Game();
        if (ui_pause == null)
        {
            var pf = GetUIPrefab(UI.Pause);
            if (pf != null)
            {
                ui_pause = Instantiate(pf.gameObject).GetComponent<MonoUIMenu>();
                ui_pause.Init();
            }
        }
        ui_pause.Show(true);
        GamePlay.Instance.Pause(true);
    }

    public void OnClick_Resume()
    {
        // Hiding the pause menu resumes its sounds before gameplay is unpaused.
        ui_pause.Show(false);
        SoundManager.Play_Btn_Click();
        SoundManager.Resume_SFX_In_Game();
        GamePlay.Instance.Pause(false);
    }

    public void OnClick_ReturnHome()
    {
        SoundManager.Play_Btn_Click();
        GamePlay.Instance.Pause(false);
        GamePlay.Instance.Restart();
    }

    public static void Show_Turbo(bool b)
    {
        UI_Manager.Instance.ui_turbo.gameObject.SetActive(b);
    }

    public static void Show_HpBar(bool b)
    {
        UI_Manager.Instance.ui_mainchar_hp.Show(b);
    }

    public static void SetHpRatio(float ratio)
    {
        UI_Manager.Instance.ui_mainchar_hp.Set(ratio);
    }

    /// <summary>
    /// Notify with color
    /// </summary>
    /// <param name="content"></param>
    /// <param name="color"></param>
    public static void Show_Notify(string content, Color color)
    {
        UI_Manager.Instance.ui_notify.Notify(content, color);
    }

    /// <summary>
    /// Notify by default color
    /// </summary>
    /// <param name="content"></param>
    public static void Show_Notify(string content)
    {
        UI_Manager.Instance.ui_notify.Notify(content);
    }

    /// <summary>
    /// Turbo on and off act on the main character from MapControl, not on the turbo widget.
    /// </summary>
    public static void Turn_On()
    {
        MapControl.Instance.mainChar.SetTurbo(true);
    }

    public static void Turn_Off()
    {
        MapControl.Instance.mainChar.SetTurbo(false);
    }

    public static void SetTurboCircle(float value)
    {
        UI_Manager.Instance.ui_turbo.Set_turbo(value);
    }

    public static void PlayRedPov()
    {
        // Resetting first makes each call replay the tween from its start, even if an earlier play
        // is still running.
        UI_Manager.Instance.tw_pov.ResetToBeginning();
        UI_Manager.Instance.tw_pov.PlayForward();
    }

    public void UpdateGame()
    {
        // Only the cash widget receives this update.
        ui_cash.UpdateGame();
    }

    /// <summary>
    /// Needs Show_EndGame to have created the end-game menu.
    /// </summary>
    public void Handle_DoubleEarnEndGame()
    {
        (ui_endGame as UI_EndGame).Handle_DoubleEarnEndGame();
    }

    /// <summary>
    /// Needs ui_main to exist and to be a UI_MainMenu.
    /// </summary>
    public void MainMenu_CheckAnyChallengeCompleted()
    {
        (ui_main as UI_MainMenu).CheckAnyChallengeCompleted();
    }
}
