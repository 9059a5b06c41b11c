/// <summary>
/// One item kind with a count, as used in a challenge level's rewards.
/// </summary>
[System.Serializable]
public class Item_Amount
{
	public ItemType type;
	public int amount;
}
