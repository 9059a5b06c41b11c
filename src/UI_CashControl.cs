/*
 * Cash counter: RefreshCash stores the new target and restarts the scale and colour pulse tweens.
 * Each UpdateGame call moves the shown number a tenth of the way to the target, with commas.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CashControl : MonoObjectGame
{
    public Text text_cash;
    public TweenScale tws;
    public TweenColor twc;

    int cashDisplay;
    int cashCur;

    public void Show(bool b)
    {
        if(b){
            this.gameObject.SetActive(true);
        }else{
            this.gameObject.SetActive(false);
        }
    }

    public void RefreshCash(int cash)
    {
        cashCur = cash;
        tws.ResetToBeginning();
        tws.PlayForward();
        twc.ResetToBeginning();
        twc.PlayForward();
    }

    public override void UpdateGame()
    {
        if(cashCur != cashDisplay)
        {
            cashDisplay = (int)Mathf.Lerp(cashDisplay,cashCur,0.1f);

            // Truncating to int would stall small steps, so within 10 the count snaps to the
            // target; for example, 0 to 1000 shows 100, 190, 271 and so on.
            if(Mathf.Abs(cashCur - cashDisplay) <= 10){
                cashDisplay = cashCur;
            }

            text_cash.text = MyUtils.convertNumberToStringWithCommas(cashDisplay);
        }
    }
}
