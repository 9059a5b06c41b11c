// Stand-in for NGUI's tweens: alpha from/to, applied to the UI Graphic on this object if there is one.
using UnityEngine;
using UnityEngine.UI;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float alpha = 1f;

	public float value
	{
		get { return alpha; }
		set
		{
			alpha = value;
			var graphic = GetComponent<Graphic>();
			if (graphic != null)
			{
				var color = graphic.color;
				color.a = value;
				graphic.color = color;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}
