/*
 * Handles the pieces of a broken object. In the editor, selecting it prepares the child colliders,
 * rigidbodies and renderers. At runtime it caps each piece's speed and destroys the whole object
 * after 15–19 seconds, or as soon as it leaves the screen check.
 */
using UnityEngine;

public class FracturedDieTimer : MonoBehaviour
{
	public Rigidbody[] listRigid;

	private float SecondsToDie = 15f;

	private float m_fTimer;

	/// <summary>
	/// Runs only in the editor outside play mode. It fills listRigid, which FixedUpdate iterates,
	/// and removes FracturedChunk components.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		if (!Application.isPlaying)
		{
			foreach (Collider collider in GetComponentsInChildren<Collider>())
			{
				collider.isTrigger = false;
			}
			listRigid = GetComponentsInChildren<Rigidbody>();
			foreach (Rigidbody rigidbody in listRigid)
			{
				rigidbody.isKinematic = false;
				if (rigidbody.mass < 1f)
				{
					rigidbody.mass = 1f;
				}
				rigidbody.maxDepenetrationVelocity = 10f;
				rigidbody.drag = 1f;
				rigidbody.angularDrag = 1f;
			}
			foreach (MeshRenderer meshRenderer in GetComponentsInChildren<MeshRenderer>())
			{
				meshRenderer.enabled = true;
				meshRenderer.receiveShadows = false;
			}
			foreach (FracturedChunk chunk in GetComponentsInChildren<FracturedChunk>())
			{
				Object.DestroyImmediate(chunk);
			}
		}
	}

	private void Start()
	{
		// The integer Range gives a whole number from 15 to 19.
		SecondsToDie = Random.Range(15, 20);
		m_fTimer = 0f;
	}

	private void FixedUpdate()
	{
		m_fTimer += Time.deltaTime;
		foreach (Rigidbody rigidbody in listRigid)
		{
			// Speed is capped at 15 while keeping direction; for example, velocity (20, 0, 0)
			// becomes (15, 0, 0).
			if (rigidbody.velocity.magnitude > 15f)
			{
				rigidbody.velocity = rigidbody.velocity.normalized * 15f;
			}
		}
		if (m_fTimer > SecondsToDie)
		{
			Object.Destroy(base.gameObject);
		}
		// Uses the same margin of 1 as the cop removal check.
		if (!MyUtils.CheckInScreen(base.transform.position, SingletonMono<MapControl>.Instance.mainChar.transform.position, 1f))
		{
			Object.Destroy(base.gameObject);
		}
	}
}
