/// <summary>
/// Who drives a car; PLAYER has User's value, so the two compare equal.
/// </summary>
public enum TypeCarControl
{
	User,
	NPC,
	Cop,
	PLAYER = User
}
