using UnityEngine;

/// <summary>
/// Zooms the camera out as the main car speeds up: orthographicSize eases toward a value between
/// minSize (standing) and maxSize (at maxSpeed and above).
/// </summary>
public class CameraSizeDependOnSpeedCar : MonoObjectGame
{
	public Camera cam;

	public float minSize = 36f;

	public float maxSize = 42f;

	public float maxSpeed = 40f;

	public float zoomRate = 2f;

	private bool isStop;

	public void SetStop(bool b)
	{
		isStop = b;
	}

	public override void LateUpdateGame()
	{
		if (isStop)
		{
			return;
		}
		CarUserControl car = SingletonMono<MapControl>.Instance.mainChar;
		float size = Mathf.Lerp(minSize, maxSize, car.rigidBody.velocity.magnitude / maxSpeed);
		cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, size, Mathf.Min(1f, Time.deltaTime * zoomRate));
	}
}
