using UnityEngine;

/// <summary>
/// The garage cars, the game's colours and the item view template.
/// </summary>
public class ResourceManager : SingletonMono<ResourceManager>
{
	public CarInfo[] cars;
	public Color[] ColorInGame;
	public GameObject pf_item_amount;

	public CarInfo GetCar(int id)
	{
		foreach (CarInfo car in cars)
		{
			if (car.id == id)
			{
				return car;
			}
		}
		return null;
	}

	/// <summary>
	/// A display copy of the player's body for car id, with its scripts off so it does not drive.
	/// </summary>
	public static GameObject GetCopyOfMainCar(int id)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>("CarBody_main_" + id));
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
		{
			mb.enabled = false;
		}
		return go;
	}

	public GameObject Create_Item_Amount(Transform parent)
	{
		return Instantiate(pf_item_amount, parent);
	}
}
