/*
 * Shows or hides the score multiplier label and formats its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Multiply : MonoBehaviour
{
    public Text text_cash;

    public void Show(bool b)
    {
        if (b)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void RefreshMultiply(float mul)
    {
        // Exactly 1 blanks the label, while 1.5 shows "X1.5".
        if (mul == 1)
        {
            text_cash.text = string.Empty;
        }
        else
        {
            text_cash.text = "X" + mul.ToString("0.0");
        }
    }
}
