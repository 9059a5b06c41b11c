/// <summary>
/// Holds the static challenge definitions and decides when each one is complete; progress itself
/// lives in GameData.userData, where counting, max-tracking, lookup and claim all go. Beat_Cop_Car,
/// Survive_time, Money_Gain and Money_Spend complete when the stored count reaches the current
/// level's amount. Unlock completes when the user owns the car whose id is in the level's nameID. A
/// claimed challenge never counts as complete. The from/to fields let list entries be swapped from
/// the editor.
/// </summary>
public class ChallengeControl : SingletonMono<ChallengeControl>
{
    public ChallengeInfo[] list_Challenge;

    #region execution func
    /// <summary>
    /// Runs when gizmos are drawn for the selected object. It swaps entries from and to once, then
    /// clears the fields so the swap does not repeat.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (from == -1 || reArrange == false)
            return;
        var temp = list_Challenge[from];
        list_Challenge[from] = list_Challenge[to];
        list_Challenge[to] = temp;
        from = -1;
        to = -1;
        reArrange = false;
    }
	#endregion
	#region public func
    public void Count(ChallengeType challengeType)
    {
		GameData.userData.Challenge_Count(challengeType);
	}
	public void Pick_Max(ChallengeType challengeType, int value)
	{
        GameData.userData.Challenge_Pick_Max(challengeType, value);
	}
    public ChallengeDataUser Get(ChallengeType challengeType)
    {
        return GameData.userData.Challenge_Get(challengeType);
    }
    public void Claim(ChallengeType challengeType)
    {
        GameData.userData.Challenge_Claim(challengeType);
    }
    public bool CheckAnyChallengeCompleted()
    {
        foreach (var challenge in list_Challenge)
        {
            if(CheckChallengeCompleted(challenge))
            {
                return true;
			}
        }
        return false;
    }
    public bool CheckChallengeCompleted(ChallengeInfo challenge)
    {
        ChallengeDataUser data = SingletonMono<ChallengeControl>.Instance.Get(challenge.type);

        int levelIndex = data.level;
        int count = data.count;

        // The stored level number indexes level_list directly.
        ChallengeLevel level = challenge.level_list[levelIndex];

        // Counter challenges complete once count reaches the level amount and the reward is
        // unclaimed.
        if (challenge.type == ChallengeType.Beat_Cop_Car || challenge.type == ChallengeType.Survive_time || challenge.type == ChallengeType.Money_Gain || challenge.type == ChallengeType.Money_Spend)
        {
            if (count >= level.amount && data.isClaim == false)
            {
                return true;
			}
        }
        else if(challenge.type == ChallengeType.Unlock)
        {
            // nameID must be a numeric car id; int.Parse throws on anything else.
            if (GameData.userData.CheckOwnCar(int.Parse(level.nameID)) && data.isClaim == false)
            {
                return true;
            }
        }

        // Challenge types not handled above never report completion.
        return false;
	}
	#endregion
	#region Re-arrange
	public bool reArrange = false;
	public int from = -1;
	public int to = -1;
    #endregion
}
