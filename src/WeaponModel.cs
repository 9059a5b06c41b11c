using UnityEngine;

/// <summary>
/// One gun model of the gunner: its type and the barrel tip where the muzzle flash sits.
/// </summary>
public class WeaponModel : MonoBehaviour
{
	public GUNTYPE gunType;

	public GameObject barrel;
}
