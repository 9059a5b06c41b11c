/*
 * Checks the garage's two unlocks that cost no cash by working its buttons as a player would. One
 * is a car priced in invitations, which unlocks once enough friends have been invited. The other
 * is a car unlocked by liking a page, which needs a connection. ToCar opens the garage from the
 * menu, taps right id times, and checks that the name shown matches ResourceManager's car. Both
 * tests end with cash still at the starting 15000.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The garage's other ways to unlock a car than cash: invitations and a page like.</summary>
public class GarageRuleTests : GameTest
{
	/// <summary>From the main menu into the garage, then right to car id.</summary>
	CarInfo ToCar(int id)
	{
		ToMenu();
		Do("tap btn_garage");
		for (int i = 0; i < id; i++)
		{
			Do("tap btn_right");
		}
		CarInfo car = SingletonMono<ResourceManager>.Instance.GetCar(id);
		Assert.Contains("text: " + car.name, Screen());
		return car;
	}

	[Fact]
	public void Invitations_EnoughInvitesUnlockWithoutCharge()
	{
		CarInfo car = ToCar(5);
		Assert.True(car.isInvitePrice);
		// Friends friend1 to friend(price-1) are one short of the price, so the first tap only
		// opens the invite.
		for (int i = 1; i < car.price; i++)
		{
			GameData.userData.AddInviteFriends("friend" + i);
		}
		Do("tap btn_InviteFB", "wait 0.2");
		Assert.Contains("Facebook invite", log.ToString());
		Assert.False(GameData.CheckOwnCar(car.id));
		// Adding the price-th friend makes the count enough, and the next tap unlocks and selects
		// the car.
		GameData.userData.AddInviteFriends("friend0");
		Do("tap btn_InviteFB", "wait 0.2");
		Assert.True(GameData.CheckOwnCar(car.id));
		Assert.Equal(car.id, GameData.userData.curIDCar);
		Assert.Equal(15000, GameData.userData.cash);
	}

	[Fact]
	public void PageLike_NeedsAConnectionThenOpensThePageAndUnlocks()
	{
		CarInfo car = ToCar(3);
		// No cash price is shown for this car.
		Assert.DoesNotContain("text: $", Screen());
		Application.internetReachability = NetworkReachability.NotReachable;
		Do("tap btn_likeFB");
		Assert.Contains("text: LIKE OUR FACEBOOK?", Screen());
		// Without a connection, the yes leads to a NO INTERNET notice, and the page is neither
		// opened nor the car unlocked.
		Do("tap btn_yes", "wait 1.1");
		Assert.Contains("text: NO INTERNET", Screen());
		Assert.DoesNotContain("OpenURL", log.ToString());
		Assert.False(GameData.CheckOwnCar(car.id));

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Do("tap btn_ok", "tap btn_likeFB", "tap btn_yes", "wait 1.1");
		Assert.Contains("OpenURL", log.ToString());
		Assert.False(GameData.CheckOwnCar(car.id));
		// The unlock comes about 2 s after the page opens, not at once.
		Do("wait 2");
		Assert.True(GameData.CheckOwnCar(car.id));
		Assert.Equal(15000, GameData.userData.cash);
		Assert.Contains("text: CONGRATULATION", Screen());
	}
}
