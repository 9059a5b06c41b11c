// Stand-in for the Unity engine: the seeded random source.
namespace UnityEngine;

public static class Random
{
	static System.Random rng = new System.Random();

	public static void InitState(int seed) { rng = new System.Random(seed); }

	/// <summary>Integers: max excluded. Floats: both ends included.</summary>
	public static int Range(int min, int max) => max > min ? min + rng.Next(max - min) : min;
	public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
}
