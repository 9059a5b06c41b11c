/// <summary>
/// A garage car. price: cash; 1 means unlocked by a page like; with isInvitePrice, the invitations needed.
/// </summary>
[System.Serializable]
public class CarInfo
{
	public int id;
	public string name;
	public int price;
	public bool isInvitePrice;
	public bool isown;
	public float hp;
	public float speed;
	public float maxspeed;
	public float horsePower;
	public float mass;
	public float handling;
	public GunInfo gunInfo;
}
