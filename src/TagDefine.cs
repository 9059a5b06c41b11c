/// <summary>
/// Shared key strings; saveData is the PlayerPrefs key of the JSON save.
/// </summary>
public class TagDefine
{
	public static string name = "name";

	public static string isLikeFacebook = "isLikeFacebook";

	public static string isInviteFacebook = "isInviteFacebook";

	public static string saveData = "saveData";
}
