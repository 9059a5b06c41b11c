/// <summary>
/// Two states of the game: the menu and play.
/// </summary>
public enum STATE
{
	Menu,
	Play
}
