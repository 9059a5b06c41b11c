using UnityEngine;

/// <summary>
/// Shakes the camera's shaker child: random offsets around its rest position that fade out over a
/// short time; a higher level shakes harder and longer.
/// </summary>
public class CamaraShakeControl : SingletonMono<CamaraShakeControl>
{
	public float amplitudePerLevel = 0.4f;

	public float durationPerLevel = 0.25f;

	private Vector3 restPosition;

	private float amplitude;

	private float duration;

	private float timeLeft;

	public void Shake(int level)
	{
		if (timeLeft <= 0f)
		{
			restPosition = base.transform.localPosition;
		}
		float a = amplitudePerLevel * level;
		float d = durationPerLevel * level;
		if (a * d >= amplitude * timeLeft)
		{
			amplitude = a;
			duration = timeLeft = d;
		}
	}

	private void Update()
	{
		if (timeLeft <= 0f)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f)
		{
			timeLeft = 0f;
			base.transform.localPosition = restPosition;
			return;
		}
		float a = amplitude * timeLeft / duration;
		base.transform.localPosition = restPosition + new Vector3(Random.Range(-a, a), 0f, Random.Range(-a, a));
	}
}
