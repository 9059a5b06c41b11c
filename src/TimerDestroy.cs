using UnityEngine;

/// <summary>
/// Destroys its object after a delay.
/// </summary>
public class TimerDestroy : MonoBehaviour
{
	public void DestroyIn(float time)
	{
		Object.Destroy(base.gameObject, time);
	}
}
