using UnityEngine;

/// <summary>
/// Water: a car that falls in sinks and dies.
/// </summary>
public class Water : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		CarUserControl control = other.transform.root.GetComponent<CarUserControl>();
		if (control != null && !control.IsDie())
		{
			control.DieBySinkingWater();
		}
	}
}
