using UnityEngine;

/// <summary>
/// Offered once a run on death: watch a video for one more life, or end the run.
/// </summary>
public class UI_WatchAdsGetLife : MonoUIMenu
{
    public void OnClick_Watch()
    {
        SoundManager.Play_Btn_Click();
        SingletonMono<GamePlay>.Instance.SendMessage("show_video_for_OneMoreLife");
        Show(false);
    }

    public void OnClick_No()
    {
        SoundManager.Play_Btn_Click();
        Show(false);
        // LogicGame.isOfferOneMoreLife is set already, so EndGame takes the end path.
        SingletonMono<GamePlay>.Instance.EndGame();
    }
}
