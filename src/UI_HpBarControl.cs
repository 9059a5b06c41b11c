/*
 * Health bar that eases its Image fill toward the ratio given to Set, clamped to 0..1, starting
 * from the value shown at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_HpBarControl : MonoBehaviour
{
    public TweenScale tws;
    public Image imgFullBar;
    float ratio_cur = 1;
    float ratio_display;

    float time;
    float ratio_from;

    public void Show(bool b)
    {
        if(b){
            this.gameObject.SetActive(true);
        }else{
            this.gameObject.SetActive(false);
        }
    }
    public void Set(float ratio)
    {
        if(ratio < 0){
            ratio = 0;
        }
        if(ratio > 1){
            ratio = 1;
        }
        time = Time.realtimeSinceStartup;
        ratio_cur = ratio;
        ratio_from = ratio_display;
    }

    void Update()
    {
        if(ratio_display != ratio_cur)
        {
            // A factor of 4 finishes the move in 0.25 s of real time; for example, going from 1 to
            // 0.5 shows 0.75 after 0.125 s, and Lerp's clamp makes it land exactly on the target.
            ratio_display = Mathf.Lerp(ratio_from,ratio_cur,(Time.realtimeSinceStartup-time)*4);

            imgFullBar.fillAmount = ratio_display;
        }
    }
}
