// Stand-in for the Unity engine: RGBA colour.
namespace UnityEngine;

public struct Color
{
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color white => new Color(1f, 1f, 1f);
	public static Color black => new Color(0f, 0f, 0f);
	public static Color red => new Color(1f, 0f, 0f);
	public static Color green => new Color(0f, 1f, 0f);
	public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f);
	public static Color cyan => new Color(0f, 1f, 1f);

	/// <summary>
	/// This stub compares exactly; Unity's == treats colours within a tiny tolerance as equal.
	/// </summary>
	public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
	public static bool operator !=(Color x, Color y) => !(x == y);

	public override bool Equals(object o) => o is Color && this == (Color)o;
	public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
}
