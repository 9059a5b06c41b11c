using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turbo gauge: a filled image showing the share of turbo left.
/// </summary>
public class UI_Turbo : MonoBehaviour
{
    public Image img_turbo;

    public void Set_turbo(float ratio)
    {
        img_turbo.fillAmount = ratio;
    }
}
