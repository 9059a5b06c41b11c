/// <summary>
/// The menus UI_Manager creates from their prefabs.
/// </summary>
public enum UI
{
	Main,
	Garage,
	Pause,
	PopUp,
	EndGame,
	WaitScreen,
	Wanted,
	Tutorial,
	InputName,
	FadeOut,
	WatchAdsGetLife,
	Challenge
}
