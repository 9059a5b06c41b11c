// Stand-in for the Unity engine: float maths helpers.
using System;

namespace UnityEngine;

public static class Mathf
{
	public const float PI = 3.14159274f;
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = 0.0174532924f;
	public const float Rad2Deg = 57.29578f;

	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int v) => Math.Abs(v);
	public static float Min(float a, float b) => a < b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Floor(float f) => (float)Math.Floor(f);
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0f, 1f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float InverseLerp(float a, float b, float v) => a != b ? Clamp01((v - a) / (b - a)) : 0f;
	public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);

	public static float DeltaAngle(float current, float target)
	{
		float d = Repeat(target - current, 360f);
		return d > 180f ? d - 360f : d;
	}

	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
	{
		smoothTime = Max(0.0001f, smoothTime);
		float omega = 2f / smoothTime, x = omega * deltaTime;
		float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = Clamp(current - target, -maxSpeed * smoothTime, maxSpeed * smoothTime);
		float temp = (currentVelocity + omega * change) * deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * exp;
		float output = current - change + (change + temp) * exp;
		if (target - current > 0f == output > target)
		{
			currentVelocity = 0f;
			return target;
		}
		return output;
	}
}
