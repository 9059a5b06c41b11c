using UnityEngine;

/// <summary>
/// The gun panel of the play HUD. UI_Manager only holds it; the gunner fires on its own.
/// </summary>
public class UI_GunControl : MonoBehaviour
{

}
