/*
 * Trigger zone for one quest checkpoint: when the player's car enters or stays inside while alive,
 * it plays a sound and effect, hides itself and notifies its MainQuest.
 */
using UnityEngine;

public class MainQuestCheckPoint : MonoObjectGame {

	public MainQuest  mainQuest;
	public GameObject particleEffect;




	public void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "car" && SingletonMono<MapControl>.Instance.IsPlayer(other.transform))
		{
			CheckPoint( );
		}
	}
	/// <summary>
	/// CheckPoint deactivates this object, which stops further trigger calls, so staying inside
	/// reports arrival only once per activation.
	/// </summary>
	public void OnTriggerStay(Collider other)
	{
		if (other.transform.tag == "car" && SingletonMono<MapControl>.Instance.IsPlayer(other.transform))
		{
			CheckPoint( );
		}
	}
	private void CheckPoint(){
		if (SingletonMono<MapControl>.Instance.mainChar.IsDie())
		{
			return;
		}
		SoundManager.Play_CheckPoint();
		EffectManager.Create("checkPoint_effect", transform.position, MapControl.getPosMainPlayer());
		gameObject.SetActive(false);
		mainQuest.UserArrivedCheckPoint();
		}

}
