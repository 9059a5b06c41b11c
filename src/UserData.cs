/*
 * Player profile that GameData serializes to JSON. It holds cash, owned cars, score totals,
 * challenge progress, invites and a wanted-star count. The stars drop by one per hour of
 * wall-clock time, measured from wanted_time, a timestamp in seconds taken from DateTime.Now
 * ticks. Wanted_Refresh advances that timestamp one hour per star removed and saves whenever a
 * star was dropped.
 */
using System;
using System.Collections.Generic;

public class UserData
{
	/// <summary>
	/// Seconds a single star lasts: one hour.
	/// </summary>
	public const double wanted_cooldown_one_star = 3600.0;

	public string uid = string.Empty;

	public bool isTutorial_1;

	public bool isInputName;

	public bool isInputNameSaveToClould;

	public string displayName = string.Empty;

	public int cash;

	public int curIDCar;

	public List<int> listCarOwned;

	public List<string> listInvite;

	public int wanted;

	public int wanted_max = 5;

	/// <summary>
	/// Start of the current star's hour, in seconds counted from DateTime.MinValue in local time.
	/// </summary>
	public double wanted_time;

	public int totalTimesPlayed;

	public float totalDurationPlayed;

	public float totalScore;

	public float bestScore;

	public float lastScore;

	public List<ChallengeDataUser> challengeData = new List<ChallengeDataUser>();

	public UserData()
	{
		listCarOwned = new List<int>();
		listInvite = new List<string>();
	}

	public void SaveScore(float value, float duration)
	{
		totalTimesPlayed++;
		totalDurationPlayed += duration;
		totalScore += value;
		lastScore = value;
		// bestScore only ever rises; lastScore is always overwritten.
		if (value > bestScore)
		{
			bestScore = value;
		}
	}

	public void Cash(int value)
	{
		cash += value;
		// Cash is clamped at zero: 100 plus -250 gives 0.
		if (cash < 0)
		{
			cash = 0;
		}
	}

	public void UnlockCar(int id)
	{
		// Adds without a duplicate check; CheckOwnCar still returns true either way.
		listCarOwned.Add(id);
	}

	public bool CheckOwnCar(int id)
	{
		foreach (int item in listCarOwned)
		{
			if (item == id)
			{
				return true;
			}
		}
		return false;
	}

	public void ClearWanted()
	{
		wanted = 0;
		wanted_time = new TimeSpan(DateTime.Now.Ticks).TotalSeconds;
		GameData.Save();
	}

	public bool IsFullWanted()
	{
		if (wanted >= wanted_max)
		{
			return true;
		}
		return false;
	}

	public bool IsEmptyWanted()
	{
		return wanted == 0;
	}

	public void Wanted_Plus()
	{
		if (!IsFullWanted())
		{
			// The timer starts only when going from 0 to 1 star; adding more stars does not reset
			// it.
			if (wanted == 0)
			{
				wanted_time = new TimeSpan(DateTime.Now.Ticks).TotalSeconds;
			}
			wanted++;
		}
	}

	public void Wanted_Sub()
	{
		if (wanted > 0)
		{
			wanted--;
		}
		if (wanted == 0)
		{
			wanted_time = new TimeSpan(DateTime.Now.Ticks).TotalSeconds;
		}
		else
		{
			// While stars remain, the anchor moves forward by exactly one hour rather than to now,
			// so extra elapsed time carries over to the next star.
			wanted_time += wanted_cooldown_one_star;
		}
	}

	public bool Wanted_Refresh()
	{
		double totalSeconds = new TimeSpan(DateTime.Now.Ticks).TotalSeconds;
		bool result = false;
		// Example: 3 stars, anchor T, refresh at T+7500. At 7500 it drops to 2 with anchor T+3600,
		// at 3900 it drops to 1 with anchor T+7200, and at 300 it stops. With 0 stars a due anchor
		// is reset to now, so the call still returns true and saves.
		while (totalSeconds - wanted_time >= wanted_cooldown_one_star)
		{
			Wanted_Sub();
			result = true;
		}
		if (result)
		{
			GameData.Save();
		}
		return result;
	}

	public float Wanted_GetTimeLeft()
	{
		double totalSeconds = new TimeSpan(DateTime.Now.Ticks).TotalSeconds;
		// Equals 3600 minus the seconds elapsed since the anchor; it is negative when a star is
		// overdue before Wanted_Refresh runs.
		return (float)(wanted_cooldown_one_star - totalSeconds + wanted_time);
	}

	public void Challenge_Count(ChallengeType challengeType)
	{
		ChallengeDataUser challengeDataUser = Challenge_Get(challengeType);
		challengeDataUser.count++;
	}

	public void Challenge_Pick_Max(ChallengeType challengeType, int value)
	{
		ChallengeDataUser challengeDataUser = Challenge_Get(challengeType);
		if (challengeDataUser.count < value)
		{
			challengeDataUser.count = value;
		}
	}

	/// <summary>
	/// Creates and stores a missing entry, so it never returns null; Count and Pick_Max always have
	/// a record to change.
	/// </summary>
	public ChallengeDataUser Challenge_Get(ChallengeType challengeType)
	{
		foreach (ChallengeDataUser item in challengeData)
		{
			if (item.type == challengeType)
			{
				return item;
			}
		}
		ChallengeDataUser challengeDataUser = new ChallengeDataUser();
		challengeDataUser.type = challengeType;
		challengeData.Add(challengeDataUser);
		return challengeDataUser;
	}

	public void Challenge_Claim(ChallengeType challengeType)
	{
		// Because Challenge_Get creates missing entries, claiming a challenge with no record
		// creates it as claimed.
		if (Challenge_Get(challengeType) != null)
		{
			ChallengeDataUser challengeDataUser = Challenge_Get(challengeType);
			challengeDataUser.isClaim = true;
		}
	}

	public bool AddInviteFriends(string getInvite)
	{
		// Returns true only when a new invite is added; a duplicate or a null list gives false.
		if (listInvite != null)
		{
			if (!listInvite.Contains(getInvite))
			{
				listInvite.Add(getInvite);
				return true;
			}
			return false;
		}
		return false;
	}

	public int Get_Invite_Amount()
	{
		if (listInvite != null)
		{
			return listInvite.Count;
		}
		return 0;
	}
}
