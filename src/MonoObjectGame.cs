using UnityEngine;

/// <summary>
/// Base of the game's behaviours: their owners drive them through these calls.
/// </summary>
public class MonoObjectGame : MonoBehaviour
{
	public virtual void Init()
	{
	}

	public virtual void UpdateGame()
	{
	}

	public virtual void FixedUpdateGame()
	{
	}

	public virtual void LateUpdateGame()
	{
	}
}
