using UnityEngine;

/// <summary>
/// A street prop the player's car smashes: it scores, swaps itself for its fractured copy (pushed
/// along by the car) and hides.
/// </summary>
public class Prop : MonoBehaviour
{
	public GameObject fracturedPrefab;

	void OnTriggerEnter(Collider other)
	{
		MapControl map = SingletonMono<MapControl>.Instance;
		if (other.transform.tag != "car" || !GamePlay.IsStatePlay() || !map.IsPlayer(other.transform) || map.mainChar.IsDie())
		{
			return;
		}
		LogicGame.Die_Prop(transform.position);
		if (fracturedPrefab != null)
		{
			GameObject fractured = Instantiate(fracturedPrefab, transform.position, transform.rotation);
			FracturedDieTimer timer = fractured.GetComponent<FracturedDieTimer>();
			if (timer.listRigid == null || timer.listRigid.Length == 0)
			{
				timer.listRigid = fractured.GetComponentsInChildren<Rigidbody>();
			}
			Vector3 push = other.transform.root.GetComponent<Rigidbody>().velocity;
			foreach (Rigidbody rigid in timer.listRigid)
			{
				rigid.AddForce(push, ForceMode.VelocityChange);
			}
		}
		gameObject.SetActive(false);
	}
}
