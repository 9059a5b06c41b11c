/*
 * End-of-run results panel: Init loads the run's stats from LogicGame into animated counters and
 * shows the leaderboard rank only when GameSparksManager has one. The home button fades out and
 * then restarts the game. A rewarded video can credit the run's score as cash a second time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_EndGame : MonoUIMenu
{
    public Button buttonHome;
    public Button buttonAds;
    public UI_TextIncreaseAnimation txt_time;
    public UI_TextIncreaseAnimation txt_thing;
    public UI_TextIncreaseAnimation txt_car;
    public UI_TextIncreaseAnimation txt_checkpoint;
    public UI_TextIncreaseAnimation txt_score;
    public UI_TextIncreaseAnimation txt_cash;
    public UI_TextIncreaseAnimation txt_rank;
    public Text txt_wrank;

    bool isWatched;
    public override void Init()
    {
        base.Init();

        txt_time.Set((int)LogicGame.timePlay);
        txt_thing.Set(LogicGame.count_prop);
        // The car counter combines count_car and count_police.
        txt_car.Set(LogicGame.count_car + LogicGame.count_police);
        txt_checkpoint.Set(LogicGame.checkpoint);
        txt_score.Set((int)LogicGame.totalScore);
        // Displays the current cash, which DoEndGame has already credited with this run's score.
        txt_cash.Set(GameData.userData.cash);
        txt_rank.SetUnKnown();
        txt_wrank.enabled = false;
        // A value of -1 means no known rank; otherwise the counter starts at 999999 and animates
        // down to the rank.
        if(GameSparksManager.rank_last != -1){
            txt_rank.SetDisplay(999999f);
            txt_rank.Set(GameSparksManager.rank_last);
            txt_wrank.enabled = true;
        }

        isWatched = false;
    }

    public override void Show(bool b)
    {
        base.Show(b);
    }

    public override void SelfDestroy()
    {
        base.SelfDestroy();
    }
    
    public void Onclick_Home()
    {
        UI_Manager.Show_FadeOut();
        // The button is disabled at once so repeated taps cannot queue more restarts. The 0.32 s
        // delay lets the fade-out play first, and Invoke finds RestartGame by name, so renaming
        // that method breaks the call.
        buttonHome.interactable = false;
        Invoke("RestartGame",0.32f);
    }

    public void RestartGame()
    {
        SingletonMono<GamePlay>.Instance.Restart();
    }

    void EnableButtonHome()
    {
        buttonHome.interactable = true;
    }


    public void getRankCallBack()
    {
    }

    public void Show_wanted()
    {
        SingletonMono<UI_Manager>.Instance.Show_Wanted(true);

        SingletonMono<UI_Manager>.Instance.Wanted_EndGamePlusStar();
    }

    public void Play_SFX_Show_text()
    {
        SoundManager.Play_Pistol_shot();
    }

    public void Show_Ads()
    {
        if(!isWatched){
            if(SingletonPersistent<AdsControl>.Instance.IsVideoReady() ){
                // The ad button appears only when isWatched is false, a video is ready and the
                // score is 500 or more.
                if((int)LogicGame.totalScore > 499){
                    buttonAds.gameObject.SetActive(true);    
                }
            }
        }
    }

    public void OnClick_video()
    {
        if(SingletonPersistent<AdsControl>.Instance.IsVideoReady() ){
            SingletonMono<UI_Manager>.Instance.Show_PopUp_YESNO("WATCH AN VIDEO ADS","TO DOUBLE CASH EARN",show_video,null,"WATCH","NO");
        }
        else{
                
        }
    }
    void show_video()
    {
        buttonAds.interactable = false;
        SingletonPersistent<AdsControl>.Instance.ShowVideo(VideoRewardType.DoubleEarnEndGame);
    }

    public void Handle_DoubleEarnEndGame()
    {
        // The cash target is computed before GameData.Cash adds the score again, so it matches the
        // new total; for example, score 800 with cash 5000 shows 1600 and 5800.
        txt_score.Set((int)LogicGame.totalScore * 2);
        txt_cash.Set(GameData.userData.cash + (int)LogicGame.totalScore);
        GameData.Cash((int)LogicGame.totalScore);
        GameData.Save();
        GameData.SaveToCloud();
    }
}
