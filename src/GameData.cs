/*
 * Static holder for the single UserData profile, stored as JSON in PlayerPrefs under
 * TagDefine.saveData. Load restores a saved profile, or seeds a new one with 15000 cash and car 0
 * owned and saves it at once.
 */
using UnityEngine;

public class GameData
{
	public static UserData userData = null;

	public static bool isLoad;

	public static void Load()
	{
		isLoad = true;
		if (userData == null)
		{
			userData = new UserData();
		}
		if (PlayerPrefs.HasKey(TagDefine.saveData))
		{
			string json = PlayerPrefs.GetString(TagDefine.saveData);
			// Replaces the instance created above with the deserialized one.
			userData = JsonUtility.FromJson<UserData>(json);
			return;
		}
		userData.displayName = string.Empty;
		userData.cash = 15000;
		userData.curIDCar = 0;
		userData.listCarOwned.Add(0);
		userData.wanted = 0;
		userData.wanted_max = 5;
		userData.wanted_time = 0.0;
		userData.isInputName = false;
		Save();
	}

	public static void Save()
	{
		if (userData == null)
		{
			userData = new UserData();
		}
		string value = JsonUtility.ToJson(userData);
		PlayerPrefs.SetString(TagDefine.saveData, value);
		PlayerPrefs.Save();
	}

	public static void SaveToCloud()
	{
		GameSparksManager.Request_SaveToCloud(JsonUtility.ToJson(userData));
	}

	public static void Cash(int value)
	{
		// Does not save; DoEndGame calls Save right after adding cash.
		userData.Cash(value);
	}

	public static void UnlockCar(int idcar)
	{
		userData.UnlockCar(idcar);
		// Unlocking saves immediately.
		Save();
	}

	public static bool CheckOwnCar(int idcar)
	{
		return userData.CheckOwnCar(idcar);
	}
}
