using UnityEngine;

/// <summary>
/// Keeps a particle effect on the position of its target.
/// </summary>
public class ParticleFollow : MonoBehaviour
{
	public Transform targetFollow;

	private void LateUpdate()
	{
		if (targetFollow != null)
		{
			base.transform.position = targetFollow.position;
		}
	}
}
