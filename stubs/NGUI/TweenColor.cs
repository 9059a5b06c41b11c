// Stand-in for NGUI's tweens: colour from/to, applied to the UI Graphic or SpriteRenderer on this object if there is one.
using UnityEngine;
using UnityEngine.UI;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color color = Color.white;

	public Color value
	{
		get { return color; }
		set
		{
			color = value;
			var graphic = GetComponent<Graphic>();
			var sprite = GetComponent<SpriteRenderer>();
			if (graphic != null)
			{
				graphic.color = value;
			}
			if (sprite != null)
			{
				sprite.color = value;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor),
			Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor));
	}
}
