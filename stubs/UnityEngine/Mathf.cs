// Stand-in for the Unity engine: float maths helpers.
using System;

namespace UnityEngine;

public static class Mathf
{
	public const float PI = 3.14159274f;
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = 0.0174532924f;
	public const float Rad2Deg = 57.29578f;
	public static readonly float Epsilon = float.Epsilon;

	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Atan(float f) => (float)Math.Atan(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int v) => Math.Abs(v);
	public static float Min(float a, float b) => a < b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Sign(float f) => f >= 0f ? 1f : -1f;
	public static float Floor(float f) => (float)Math.Floor(f);
	public static float Round(float f) => (float)Math.Round(f);
	public static int FloorToInt(float f) => (int)Math.Floor(f);
	public static int RoundToInt(float f) => (int)Math.Round(f);
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0f, 1f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float InverseLerp(float a, float b, float v) => a != b ? Clamp01((v - a) / (b - a)) : 0f;
	public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);
	public static bool Approximately(float a, float b) => Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);
	public static float MoveTowards(float current, float target, float maxDelta) => Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
	public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp01(t);

	public static float DeltaAngle(float current, float target)
	{
		float d = Repeat(target - current, 360f);
		return d > 180f ? d - 360f : d;
	}

	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed = Infinity)
	{
		return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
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
