// Stand-in for NGUI's tweens: the base tweener, moving its factor over time and applying it.
using UnityEngine;

/// <summary>
/// After delay (counted from the start or from ResetToBeginning), tweenFactor moves toward 1 (forward)
/// or 0 (reverse) by Time.deltaTime / duration each Update, is applied, and at the end the tweener
/// disables itself. PlayForward and PlayReverse enable it.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay = 0f;
	public float tweenFactor = 0f;

	int direction = 1;
	bool started;
	float delayLeft;

	public void PlayForward()
	{
		Play(1);
	}

	public void PlayReverse()
	{
		Play(-1);
	}

	void Play(int dir)
	{
		direction = dir;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		started = false;
		tweenFactor = direction > 0 ? 0f : 1f;
		OnUpdate(tweenFactor);
	}

	void Update()
	{
		if (!started)
		{
			started = true;
			delayLeft = delay;
		}
		if (delayLeft > 0f)
		{
			delayLeft -= Time.deltaTime;
			return;
		}
		float end = direction > 0 ? 1f : 0f;
		tweenFactor = duration > 0f ? Mathf.Max(0f, Mathf.Min(1f, tweenFactor + direction * Time.deltaTime / duration)) : end;
		OnUpdate(tweenFactor);
		if (tweenFactor == end)
		{
			enabled = false;
		}
	}

	protected abstract void OnUpdate(float factor);
}
