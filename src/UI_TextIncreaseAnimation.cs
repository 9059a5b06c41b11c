using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number that rolls from the shown value to a new one over a second, in whole numbers with
/// commas.
/// </summary>
public class UI_TextIncreaseAnimation : MonoBehaviour
{
    public Text txt;
    public float duration = 1f;

    float valueFrom;
    float valueTo;
    float valueDisplay;
    float time;
    bool isCounting;

    public void Set(float value)
    {
        valueFrom = valueDisplay;
        valueTo = value;
        time = 0f;
        isCounting = true;
    }

    public void SetDisplay(float value)
    {
        valueDisplay = value;
        isCounting = false;
        txt.text = MyUtils.convertNumberToStringWithCommas((int)value);
    }

    public void SetUnKnown()
    {
        isCounting = false;
        txt.text = "???";
    }

    void Update()
    {
        if (isCounting)
        {
            time += Time.deltaTime;
            if (time >= duration)
            {
                isCounting = false;
            }
            valueDisplay = Mathf.Lerp(valueFrom, valueTo, time / duration);
            txt.text = MyUtils.convertNumberToStringWithCommas((int)valueDisplay);
        }
    }
}
