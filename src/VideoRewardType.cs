/// <summary>
/// Which reward a rewarded video grants once it has been watched.
/// </summary>
public enum VideoRewardType
{
	OneMoreLife,
	DoubleEarnEndGame,
	ClearWanted
}
