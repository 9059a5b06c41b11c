/*
 * A single pooled notice line that sets its text and color and replays its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_NotifyItem : MonoBehaviour
{
    public Animation anim;
    public Text txtContent;
    public Color defaultColor;

    public void PlayAnim()
    {
        // Stopping before Play restarts the animation from the beginning when a reused item is
        // still mid-animation.
        anim.Stop();
        anim.Play();
    }

    public void Show(string content)
    {
        txtContent.text = content;
        txtContent.color = defaultColor;
        PlayAnim();
    }

    public void Show(string content, Color color)
    {
        txtContent.text = content;
        txtContent.color = color;
        PlayAnim();
    }

    public void SetEnable_______________()
    {
        gameObject.SetActive(true);
    }

    public void SetDisable_______________()
    {
        gameObject.SetActive(false);
    }
}
