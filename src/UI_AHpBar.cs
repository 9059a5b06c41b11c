/*
 * Fill bar: Set clamps a ratio to 0..1 and records the start time and the value shown at that
 * moment. Update then eases the Image fill toward the target, unless Set jumps instantly.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AHpBar : MonoObjectGame
{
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
    public void Set(float ratio, bool instant = false)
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
        if(instant){
            ratio_display = ratio_cur;
            imgFullBar.fillAmount = ratio_display;
        }
    }

    void Update()
    {
        if(ratio_display != ratio_cur)
        {
            // Elapsed real time times 10 is the lerp factor, which Mathf.Lerp clamps to 1. For
            // example, going from 1 to 0.5 shows 0.75 after 0.05 s and lands exactly on 0.5 after
            // 0.1 s, which ends the updates.
            ratio_display = Mathf.Lerp(ratio_from,ratio_cur,(Time.realtimeSinceStartup-time)*10f);
            imgFullBar.fillAmount = ratio_display;
        }
    }
}
