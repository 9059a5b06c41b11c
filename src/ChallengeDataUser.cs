/// <summary>
/// The player's progress in one challenge.
/// </summary>
[System.Serializable]
public class ChallengeDataUser
{
	public ChallengeType type;
	public int count;
	public int level;
	public bool isClaim;
}
