/*
 * Floating bonus label: each SetUp moves it to the canvas position that MyUtils.WorldToScreen
 * gives for a world point, writes the value and activates it. SelfDeactive makes it free for reuse
 * by the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_BonusInGame_Item_Cash : MonoObjectGame
{
    public RectTransform rTr_canvas;
    public RectTransform rTr_this;
    public Text txt;

    public void SetUp_Cash(float value, Vector3 pos)
    {
        Vector2 p = MyUtils.WorldToScreen(pos,rTr_canvas);

        rTr_this.anchoredPosition = p;

        // The "0" format rounds to a whole number, so 12.6 shows as 13; the multiplier keeps one
        // decimal, as in X1.5.
        txt.text = value.ToString("0");

        this.gameObject.SetActive(true);
    }

    public void SetUp_Multiply(float value, Vector3 pos)
    {
        Vector2 p = MyUtils.WorldToScreen(pos,rTr_canvas);

        rTr_this.anchoredPosition = p;

        txt.text = "X" + value.ToString("0.0");

        this.gameObject.SetActive(true);
    }

    public void SelfDeactive()
    {
        this.gameObject.SetActive(false);
    }
}
