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
	public static Color blue => new Color(0f, 0f, 1f);
	public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f);
	public static Color cyan => new Color(0f, 1f, 1f);
	public static Color gray => new Color(0.5f, 0.5f, 0.5f);
	public static Color clear => new Color(0f, 0f, 0f, 0f);

	public static Color Lerp(Color x, Color y, float t)
	{
		t = Mathf.Clamp01(t);
		return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}

	public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
	public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
	public static bool operator !=(Color x, Color y) => !(x == y);

	public override bool Equals(object o) => o is Color && this == (Color)o;
	public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
}
