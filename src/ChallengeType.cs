/// <summary>
/// Saved and shipped as numbers, so new names go at the end, before the aliases.
/// </summary>
public enum ChallengeType
{
	PASS_CHECKPOINT,
	PASS_CHECKPOINT_CHAIN,
	GET_PROP,
	GET_PROP_CHAIN,
	HIT_CROWD,
	HIT_CROWD_CHAIN,
	HIT_POLICE,
	HIT_POLICE_CHAIN,
	Unlock,
	Survive_time,
	Money_Gain,
	Money_Spend,
	ESCAPE,
	ENEMY_DOWN,
	DROP_DOWN,
	CRASH,
	PICK_CAR = Unlock,
	Beat_Cop_Car = HIT_POLICE
}
