/// <summary>
/// nameID holds a car id as text for PICK_CAR.
/// </summary>
[System.Serializable]
public class ChallengeLevel
{
	public int amount;
	public string nameID;
	public Item_Amount[] reward_list;
}
