using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small shared helpers: screen and internet checks, angles, weighted picks, slow motion, UI maths.
/// </summary>
public static class MyUtils
{
	private static int slowMotionId;

	public static bool CheckInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// The screen in world units (48 x 84) centred on the main car, widened by margin.
	/// </summary>
	public static bool CheckInScreen(Vector3 pos, Vector3 mainPos, float margin = 0f)
	{
		return Mathf.Abs(pos.x - mainPos.x) <= 24f * (1f + margin) && Mathf.Abs(pos.z - mainPos.z) <= 42f * (1f + margin);
	}

	public static float normalAngle2(float angle)
	{
		angle %= 360f;
		if (angle > 180f)
		{
			angle -= 360f;
		}
		else if (angle < -180f)
		{
			angle += 360f;
		}
		return angle;
	}

	public static int RandomIndexWithArrayRate(int[] rates)
	{
		int total = 0;
		foreach (int r in rates)
		{
			total += Mathf.Max(0, r);
		}
		if (total <= 0)
		{
			return 0;
		}
		int pick = Random.Range(0, total);
		for (int i = 0; i < rates.Length; i++)
		{
			pick -= Mathf.Max(0, rates[i]);
			if (pick < 0)
			{
				return i;
			}
		}
		return rates.Length - 1;
	}

	/// <summary>
	/// Eases Time.timeScale down to scale over timeIn, holds it for timeHold and eases back to 1 over
	/// timeOut, on unscaled time. A newer call replaces a running one; while someone else changes the
	/// scale (the pause), the clock waits.
	/// </summary>
	public static void SmoothSlowMotion(float scale, float timeIn, float timeHold, float timeOut)
	{
		SingletonMono<GamePlay>.Instance.StartCoroutine(DoSlowMotion(++slowMotionId, scale, timeIn, timeHold, timeOut));
	}

	private static IEnumerator DoSlowMotion(int id, float scale, float timeIn, float timeHold, float timeOut)
	{
		float from = Time.timeScale;
		float set = from;
		float t = 0f;
		float last = Time.realtimeSinceStartup;
		while (id == slowMotionId)
		{
			float now = Time.realtimeSinceStartup;
			if (Time.timeScale == set)
			{
				t += now - last;
				float value;
				if (t < timeIn)
				{
					value = Ease(from, scale, t / timeIn);
				}
				else if (t < timeIn + timeHold)
				{
					value = scale;
				}
				else if (t < timeIn + timeHold + timeOut)
				{
					value = Ease(scale, 1f, (t - timeIn - timeHold) / timeOut);
				}
				else
				{
					Time.timeScale = 1f;
					yield break;
				}
				Time.timeScale = set = value;
			}
			last = now;
			yield return null;
		}
	}

	private static float Ease(float a, float b, float k)
	{
		return a + (b - a) * k * k * (3f - 2f * k);
	}

	/// <summary>
	/// The main camera's viewport point of world, as an anchored position on a centred canvas.
	/// </summary>
	public static Vector2 WorldToScreen(Vector3 world, RectTransform canvas)
	{
		Vector3 vp = Camera.main.WorldToViewportPoint(world);
		Vector2 size = canvas.sizeDelta;
		return new Vector2((vp.x - 0.5f) * size.x, (vp.y - 0.5f) * size.y);
	}

	public static string convertNumberToStringWithCommas(int number)
	{
		return number.ToString("#,##0", CultureInfo.InvariantCulture);
	}

	public static void cleanChild(Transform parent)
	{
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(parent.GetChild(i).gameObject);
		}
	}

	public static Color SetAlphaThisColor(Color color, float alpha)
	{
		color.a = alpha;
		return color;
	}

	public static Quaternion GetRotationByDir3D(Vector3 dir)
	{
		return dir == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(dir);
	}
}
