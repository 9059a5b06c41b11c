using UnityEngine;

/// <summary>
/// Layer masks of the layers that block the gunner's sight.
/// </summary>
public class GlobalVar
{
	public static int Layer_Building = 1 << LayerMask.NameToLayer("building");
	public static int Layer_Road = 1 << LayerMask.NameToLayer("road");
	public static int Layer_Collider = 1 << LayerMask.NameToLayer("collider");
}
