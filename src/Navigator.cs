using UnityEngine;

/// <summary>
/// The arrow on the main car that points toward the current checkpoint.
/// </summary>
public class Navigator : MonoObjectGame
{
	public void Show(bool b)
	{
		gameObject.SetActive(b);
	}

	public override void LateUpdateGame()
	{
		MapControl map = SingletonMono<MapControl>.Instance;
		if (map.mainChar == null || map.mainQuest.curCheckPoint == null)
		{
			return;
		}
		Vector3 pos = map.mainChar.transform.position;
		Vector3 dir = map.mainQuest.curCheckPoint.transform.position - pos;
		transform.position = pos;
		transform.rotation = Quaternion.Euler(0f, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0f);
	}
}
