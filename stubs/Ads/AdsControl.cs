// Stand-in for the ad network: banners do nothing; a rewarded video is ready only when a test says so, and watching it grants the reward.
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public class AdsControl : SingletonPersistent<AdsControl>
{
	bool videoReady;

	public void RequestBanner()
	{
	}

	public void CloseBanner()
	{
	}

	public void RequestRewardBasedVideo()
	{
	}

	public bool IsVideoReady()
	{
		return videoReady;
	}

	/// <summary>Only a test's own call makes a video ready (internal: the player's tap cannot reach it).</summary>
	internal void SetVideoReady(bool ready)
	{
		videoReady = ready;
	}

	/// <summary>A ready video is used up and its reward granted; with none ready nothing happens.</summary>
	public void ShowVideo(VideoRewardType type)
	{
		if (!videoReady)
		{
			return;
		}
		videoReady = false;
		switch (type)
		{
			case VideoRewardType.OneMoreLife:
				SingletonMono<GamePlay>.Instance.OneMoreLife();
				break;
			case VideoRewardType.DoubleEarnEndGame:
				SingletonMono<UI_Manager>.Instance.Handle_DoubleEarnEndGame();
				break;
			case VideoRewardType.ClearWanted:
				GameData.userData.ClearWanted();
				break;
		}
	}
}
