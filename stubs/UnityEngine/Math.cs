// Stand-in for Unity: vectors, colours, Mathf and Random, with Unity's definitions.
using System;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

    public Vector3 normalized {
      get {
        float length = MathF.Sqrt(x * x + y * y + z * z);
        return length > 1e-5f ? this / length : new Vector3(0, 0, 0);
      }
    }

    public static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

    // Equal when closer than 1e-5, as in Unity.
    public static bool operator ==(Vector3 a, Vector3 b) {
      var d = a - b;
      return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
    }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    /// <summary>
    /// Equals uses the tolerant == above, whereas Unity's Vector3.Equals compares the components
    /// exactly.
    /// </summary>
    public override bool Equals(object other) { return other is Vector3 v && this == v; }
    public override int GetHashCode() { return HashCode.Combine(x, y, z); }

    public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
  }

  /// <summary>
  /// Unity's Color defines == with a small tolerance; this stub has no ==, so Assert.Equal compares
  /// colours with the struct's default field-by-field Equals.
  /// </summary>
  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color HSVToRGB(float H, float S, float V) {
      float h = (H - MathF.Floor(H)) * 6, f = h - MathF.Floor(h);
      float p = V * (1 - S), q = V * (1 - S * f), t = V * (1 - S * (1 - f));
      switch ((int)h) {
        case 0: return new Color(V, t, p, 1);
        case 1: return new Color(q, V, p, 1);
        case 2: return new Color(p, V, t, 1);
        case 3: return new Color(p, q, V, 1);
        case 4: return new Color(t, p, V, 1);
        default: return new Color(V, p, q, 1);
      }
    }
  }

  public static class Mathf {
    public const float PI = MathF.PI;

    public static float Sin(float f) { return MathF.Sin(f); }
    public static float Abs(float f) { return MathF.Abs(f); }
    public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
  }

  public static class Random {
    static readonly System.Random random = new System.Random();

    public static float Range(float minInclusive, float maxInclusive) {
      return minInclusive + (maxInclusive - minInclusive) * (random.Next(int.MaxValue) / (float)(int.MaxValue - 1));
    }

    public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
  }
}
