using UnityEngine;

/// <summary>
/// One instance a scene: the last one awake, or the one found in the scene when none is set or it
/// was destroyed.
/// </summary>
public class SingletonMono<T> : MonoObjectGame where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		instance = this as T;
	}
}
