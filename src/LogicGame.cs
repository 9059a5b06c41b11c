/*
 * Holds static per-run scoring state and applies it when objects are destroyed. Each kill adds
 * base points × multiplyFactor × cashFactor to totalScore, shows a cash popup at the world
 * position, refreshes the UI and reports counts to ChallengeControl. Each checkpoint raises
 * multiplyFactor by 0.5. Reset restores the starting values for a new run.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogicGame{

	public static float multiplyFactor = 1;
	public static float cashFactor = 5;

	public static bool isTutorialPlay = false;

	public static bool isOfferOneMoreLife;
	public static float totalScore = 0;
	public static float timePlay = 0;

	public static int count_prop=0;
	public static int count_car =0;
	public static int count_police =0;
	public static int checkpoint = 0;

	/// <summary>
	/// cashFactor, timePlay and isTutorialPlay are left untouched here.
	/// </summary>
	public static void Reset(){
		multiplyFactor = 1;
		totalScore = 0;

		count_prop = 0;
	    count_car = 0;
	    count_police = 0;
		checkpoint = 0;
		isOfferOneMoreLife = false;

		UI_Manager.Refresh_Multiply();
	}



	/*
		count point
	*/
	public static void PlusMultiply(){
		// checkpoint counts checkpoints this run; Pick_Max gets that running count for the chain
		// challenge.
		checkpoint++;
		multiplyFactor+=0.5f;
		UI_Manager.Refresh_Multiply();


		SingletonMono<ChallengeControl>.Instance.Count(ChallengeType.PASS_CHECKPOINT);
		SingletonMono<ChallengeControl>.Instance.Pick_Max(ChallengeType.PASS_CHECKPOINT_CHAIN, checkpoint);
	}
	public static void Die_Prop(Vector3 worldPos){
		count_prop ++;
		// Base points are 1 for a prop, 2 for an NPC car and 3 for a cop car. After two
		// checkpoints multiplyFactor is 2, so a cop car scores 3 × 2 × 5 = 30.
		float score = 1 * multiplyFactor * cashFactor;
		BonusInGame_Cash(score , worldPos);
		totalScore += score;
		UI_Manager.Refresh_GameplayScore();

		SingletonMono<ChallengeControl>.Instance.Count(ChallengeType.GET_PROP);
		SingletonMono<ChallengeControl>.Instance.Pick_Max(ChallengeType.GET_PROP_CHAIN, count_prop);
	}

	public static void Die_NPC_Car(Vector3 worldPos){
		count_car ++;
		float score = 2 * multiplyFactor * cashFactor;
		BonusInGame_Cash(score , worldPos);
		totalScore += score;
		UI_Manager.Refresh_GameplayScore();


		SingletonMono<ChallengeControl>.Instance.Count(ChallengeType.HIT_CROWD);
		SingletonMono<ChallengeControl>.Instance.Pick_Max(ChallengeType.HIT_CROWD_CHAIN, count_car);
	}
	public static void Die_Cop_Car(Vector3 worldPos){
		count_police ++;
		float score = 3 * multiplyFactor * cashFactor;
		BonusInGame_Cash(score , worldPos);
		totalScore += score;
		UI_Manager.Refresh_GameplayScore();

		SingletonMono<ChallengeControl>.Instance.Count(ChallengeType.HIT_POLICE);
		SingletonMono<ChallengeControl>.Instance.Pick_Max(ChallengeType.HIT_POLICE_CHAIN, count_police);
	}




	public static void BonusInGame_Cash(float value, Vector3 worldPos){
		UI_Manager.Popup_BonusInGame_Cash(value , worldPos);

	}
}
