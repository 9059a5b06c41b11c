/// <summary>
/// A car's gun: clips of `clip` shots `clip_rate` s apart, each of `power`, then a reload of `rate` s.
/// </summary>
[System.Serializable]
public class GunInfo
{
	public string name;
	public GUNTYPE type;
	public float power;
	public float range;
	public float rate;
	public int clip;
	public float clip_rate;

	/// <summary>
	/// Damage of one clip over the time of the clip plus its reload.
	/// </summary>
	public float getDPS()
	{
		return power * clip / (clip * clip_rate + rate);
	}
}
