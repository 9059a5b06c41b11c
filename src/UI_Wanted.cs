using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wanted panel: stars lit up to userData.wanted out of wanted_max, redrawn every frame, and the
/// clock counting down to the next star drop. Show_Clock shows or hides the clock and runs or stops
/// it; Turn_Clock only runs or stops the countdown and leaves the clock as shown.
/// </summary>
public class UI_Wanted : MonoUIMenu
{
    public Image[] stars;
    public Color color_on = Color.white;
    public Color color_off = new Color(1f, 1f, 1f, 0.25f);

    public GameObject clock;
    public Text txt_time;

    public Button btn_video;
    public RectTransform rTr_content;

    bool isClockShow;
    bool isClockRun;
    float timeRefresh;

    float timeShake;
    Vector2 posOrigin;

    public override void Init()
    {
        base.Init();
        posOrigin = rTr_content.anchoredPosition;
        Redraw();
    }

    public override void ShowAnimation(bool b)
    {
        base.ShowAnimation(b);
        // A faded-out panel must not take clicks.
        btn_video.interactable = b;
    }

    public void Show_Clock(bool b)
    {
        isClockShow = b;
        Turn_Clock(b);
    }

    public void Turn_Clock(bool b)
    {
        isClockRun = b;
        // Refreshes on the next update.
        timeRefresh = 0f;
    }

    public void EndGamePlusStar()
    {
        // Drops the stars already due first, so the new star does not fall with them.
        GameData.userData.Wanted_Refresh();
        GameData.userData.Wanted_Plus();
        GameData.Save();
        GameData.SaveToCloud();
        Redraw();
    }

    public void Shake()
    {
        timeShake = 0.5f;
    }

    public void OnClick_video()
    {
        if (SingletonPersistent<AdsControl>.Instance.IsVideoReady())
        {
            SingletonMono<UI_Manager>.Instance.Show_PopUp_YESNO("WATCH AN VIDEO ADS", "TO CLEAR YOUR WANTED LEVEL", show_video, null, "WATCH", "NO");
        }
    }

    void show_video()
    {
        SingletonPersistent<AdsControl>.Instance.ShowVideo(VideoRewardType.ClearWanted);
    }

    void Update()
    {
        if (isClockRun && GameData.userData.wanted > 0)
        {
            timeRefresh -= Time.deltaTime;
            if (timeRefresh <= 0f)
            {
                timeRefresh = 1f;
                GameData.userData.Wanted_Refresh();
            }
        }
        Redraw();

        if (timeShake > 0f)
        {
            timeShake -= Time.deltaTime;
            // A side-to-side swing of 15 units that fades out over 0.5 s.
            float x = timeShake > 0f ? Mathf.Sin(timeShake * 60f) * 15f * timeShake * 2f : 0f;
            rTr_content.anchoredPosition = posOrigin + new Vector2(x, 0f);
        }
    }

    void Redraw()
    {
        UserData ud = GameData.userData;
        for (int i = 0; i < stars.Length; i++)
        {
            SetActive(stars[i].gameObject, i < ud.wanted_max);
            stars[i].color = i < ud.wanted ? color_on : color_off;
        }
        SetActive(btn_video.gameObject, ud.wanted > 0 && SingletonPersistent<AdsControl>.Instance.IsVideoReady());

        bool showTime = isClockShow && ud.wanted > 0;
        SetActive(clock, showTime);
        if (showTime && isClockRun)
        {
            int t = (int)ud.Wanted_GetTimeLeft();
            if (t < 0)
            {
                t = 0;
            }
            txt_time.text = string.Format("{0:00}:{1:00}", t / 60, t % 60);
        }
    }

    static void SetActive(GameObject go, bool b)
    {
        if (go.activeSelf != b)
        {
            go.SetActive(b);
        }
    }
}
