// Stand-in for the Unity engine: a UI image (sprite and a fill amount kept in 0..1).
namespace UnityEngine.UI;

public class Image : MaskableGraphic
{
	public Sprite sprite;
	float fill = 1f;

	public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
}
