// Stand-in for the Camera Filter Pack's TV screen effect: plain state, nothing is drawn.
using UnityEngine;

public class CameraFilterPack_TV_80 : MonoBehaviour
{
	public float Fade = 1f;
}
