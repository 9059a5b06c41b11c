/// <summary>
/// des is a format string whose {0} is the level's amount (a car name for PICK_CAR).
/// </summary>
[System.Serializable]
public class ChallengeInfo
{
	public ChallengeType type;
	public string des;
	public ChallengeLevel[] level_list;
}
