// Stand-in for the Camera Filter Pack's brightness effect: plain state, nothing is drawn.
using UnityEngine;

public class CameraFilterPack_Colors_Brightness : MonoBehaviour
{
	public float _Brightness = 1f;
}
