// Stand-in for Unity's vector, quaternion, matrix, colour, rect and Mathf math.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

// ======================= math & value types =======================
public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0f, 0f);
    public static Vector2 one => new Vector2(1f, 1f);
    public static Vector2 up => new Vector2(0f, 1f);
    public float magnitude => Mathf.Sqrt(x * x + y * y);
    public static Vector2 Lerp(Vector2 from, Vector2 to, float t) {
        t = Mathf.Clamp01(t);
        return new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
    }
    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    public static float Angle(Vector2 from, Vector2 to) {
        Vector2 f = Normalized(from), t = Normalized(to);
        return (float)Math.Acos(Mathf.Clamp(f.x * t.x + f.y * t.y, -1f, 1f)) * 57.29578f;
    }
    static Vector2 Normalized(Vector2 v) {
        float m = v.magnitude;
        return m > 1E-05f ? new Vector2(v.x / m, v.y / m) : zero;
    }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    // Unity compares vectors approximately.
    public static bool operator ==(Vector2 lhs, Vector2 rhs) {
        Vector2 d = lhs - rhs;
        return d.x * d.x + d.y * d.y < 9.99999944E-11f;
    }
    public static bool operator !=(Vector2 lhs, Vector2 rhs) => !(lhs == rhs);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
    public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2;
    public override string ToString() =>
        string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
}

/// <summary>
/// This has no ToString override, so printing a Vector3 gives the type name. Unity prints the
/// components in parentheses instead.
/// </summary>
public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 right => new Vector3(1f, 0f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);
    public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
    public float sqrMagnitude => x * x + y * y + z * z;
    public Vector3 normalized {
        get {
            float m = magnitude;
            return m > 1E-05f ? this / m : zero;
        }
    }
    public void Normalize() { this = normalized; }
    public static Vector3 Lerp(Vector3 from, Vector3 to, float t) {
        t = Mathf.Clamp01(t);
        return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
    }
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
        Vector3 a = target - current;
        float m = a.magnitude;
        if (m <= maxDistanceDelta || m == 0f)
            return target;
        return current + a / m * maxDistanceDelta;
    }
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
        smoothTime = Mathf.Max(0.0001f, smoothTime);
        float omega = 2f / smoothTime;
        float k = omega * deltaTime;
        float exp = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
        Vector3 change = current - target;
        Vector3 originalTo = target;
        float maxChange = maxSpeed * smoothTime;
        if (change.sqrMagnitude > maxChange * maxChange)
            change = change.normalized * maxChange;
        target = current - change;
        Vector3 temp = (currentVelocity + change * omega) * deltaTime;
        currentVelocity = (currentVelocity - temp * omega) * exp;
        Vector3 output = target + (change + temp) * exp;
        // Overshooting the target stops exactly on it.
        if (Dot(originalTo - current, output - originalTo) > 0f) {
            output = originalTo;
            currentVelocity = (output - originalTo) / deltaTime;
        }
        return output;
    }
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Angle(Vector3 from, Vector3 to) =>
        (float)Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * 57.29578f;
    public static float Dot(Vector3 lhs, Vector3 rhs) => lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
    public static float SqrMagnitude(Vector3 a) => a.sqrMagnitude;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    // Unity compares vectors approximately.
    public static bool operator ==(Vector3 lhs, Vector3 rhs) => (lhs - rhs).sqrMagnitude < 9.99999944E-11f;
    public static bool operator !=(Vector3 lhs, Vector3 rhs) => !(lhs == rhs);
    public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
    public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
}

public struct Vector4 {
    public float x, y, z, w;
    public static Vector4 operator +(Vector4 a, Vector4 b) =>
        new Vector4 { x = a.x + b.x, y = a.y + b.y, z = a.z + b.z, w = a.w + b.w };
    public static Vector4 operator -(Vector4 a, Vector4 b) =>
        new Vector4 { x = a.x - b.x, y = a.y - b.y, z = a.z - b.z, w = a.w - b.w };
    public static implicit operator Vector3(Vector4 v) => new Vector3(v.x, v.y, v.z);
}

public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => new Quaternion(
        lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
        lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
        lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
        lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
    public static Vector3 operator *(Quaternion rotation, Vector3 point) {
        float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
        float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
        float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
        float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
        return new Vector3(
            (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
            (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
            (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
    }
    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    // Read back in 0..360 (Unity's ZXY decomposition of the rotation matrix).
    public Vector3 eulerAngles {
        get {
            float x2 = x * 2f, y2 = y * 2f, z2 = z * 2f;
            float xx = x * x2, yy = y * y2, zz = z * z2;
            float xy = x * y2, xz = x * z2, yz = y * z2;
            float wx = w * x2, wy = w * y2, wz = w * z2;
            float m00 = 1f - (yy + zz), m01 = xy - wz, m02 = xz + wy;
            float m10 = xy + wz, m11 = 1f - (xx + zz), m12 = yz - wx;
            float m22 = 1f - (xx + yy);
            double ex, ey, ez;
            if (m12 < 0.999f) {
                if (m12 > -0.999f) {
                    ex = Math.Asin(-m12);
                    ey = Math.Atan2(m02, m22);
                    ez = Math.Atan2(m10, m11);
                } else {
                    ex = Math.PI * 0.5;
                    ey = Math.Atan2(m01, m00);
                    ez = 0.0;
                }
            } else {
                ex = -Math.PI * 0.5;
                ey = Math.Atan2(-m01, m00);
                ez = 0.0;
            }
            return new Vector3(PositiveDegrees(ex), PositiveDegrees(ey), PositiveDegrees(ez));
        }
        set { this = Euler(value.x, value.y, value.z); }
    }
    static float PositiveDegrees(double radians) {
        float a = (float)radians;
        if (a < -0.0001f)
            a += (float)(Math.PI * 2.0);
        else if (a > (float)(Math.PI * 2.0) - 0.0001f)
            a -= (float)(Math.PI * 2.0);
        return a * Mathf.Rad2Deg;
    }

    // Degrees, applied around Z, then X, then Y.
    public static Quaternion Euler(float x, float y, float z) {
        float hx = x * Mathf.Deg2Rad * 0.5f, hy = y * Mathf.Deg2Rad * 0.5f, hz = z * Mathf.Deg2Rad * 0.5f;
        float sx = Mathf.Sin(hx), cx = Mathf.Cos(hx);
        float sy = Mathf.Sin(hy), cy = Mathf.Cos(hy);
        float sz = Mathf.Sin(hz), cz = Mathf.Cos(hz);
        return new Quaternion(
            cy * sx * cz + sy * cx * sz,
            sy * cx * cz - cy * sx * sz,
            cy * cx * sz - sy * sx * cz,
            cy * cx * cz + sy * sx * sz);
    }

    public static Quaternion Slerp(Quaternion from, Quaternion to, float t) {
        t = Mathf.Clamp01(t);
        float dot = Dot(from, to);
        if (dot < 0f) {
            dot = -dot;
            to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
        }
        if (dot >= 0.95f)
            return Lerp(from, to, t);
        float angle = (float)Math.Acos(dot);
        float inv = 1f / Mathf.Sin(angle);
        float a = Mathf.Sin(angle * (1f - t)), b = Mathf.Sin(angle * t);
        return new Quaternion((from.x * a + to.x * b) * inv, (from.y * a + to.y * b) * inv,
            (from.z * a + to.z * b) * inv, (from.w * a + to.w * b) * inv);
    }
    // Linear blend along the shorter way, normalized.
    public static Quaternion Lerp(Quaternion from, Quaternion to, float t) {
        t = Mathf.Clamp01(t);
        if (Dot(from, to) < 0f)
            to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
        return Normalize(new Quaternion(from.x + t * (to.x - from.x), from.y + t * (to.y - from.y),
            from.z + t * (to.z - from.z), from.w + t * (to.w - from.w)));
    }
    public static float Angle(Quaternion a, Quaternion b) =>
        (float)Math.Acos(Mathf.Min(Mathf.Abs(Dot(a, b)), 1f)) * 2f * 57.29578f;
    static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    static Quaternion Normalize(Quaternion q) {
        float m = Mathf.Sqrt(Dot(q, q));
        return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }
}

public struct Matrix4x4 {
    public float m00, m01, m02, m03;
    public float m10, m11, m12, m13;
    public float m20, m21, m22, m23;
    public float m30, m31, m32, m33;
    public Vector4 GetRow(int i) {
        switch (i) {
            case 0: return new Vector4 { x = m00, y = m01, z = m02, w = m03 };
            case 1: return new Vector4 { x = m10, y = m11, z = m12, w = m13 };
            case 2: return new Vector4 { x = m20, y = m21, z = m22, w = m23 };
            case 3: return new Vector4 { x = m30, y = m31, z = m32, w = m33 };
            default: throw new IndexOutOfRangeException("Invalid row index!");
        }
    }
    public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs) => new Matrix4x4 {
        m00 = lhs.m00 * rhs.m00 + lhs.m01 * rhs.m10 + lhs.m02 * rhs.m20 + lhs.m03 * rhs.m30,
        m01 = lhs.m00 * rhs.m01 + lhs.m01 * rhs.m11 + lhs.m02 * rhs.m21 + lhs.m03 * rhs.m31,
        m02 = lhs.m00 * rhs.m02 + lhs.m01 * rhs.m12 + lhs.m02 * rhs.m22 + lhs.m03 * rhs.m32,
        m03 = lhs.m00 * rhs.m03 + lhs.m01 * rhs.m13 + lhs.m02 * rhs.m23 + lhs.m03 * rhs.m33,
        m10 = lhs.m10 * rhs.m00 + lhs.m11 * rhs.m10 + lhs.m12 * rhs.m20 + lhs.m13 * rhs.m30,
        m11 = lhs.m10 * rhs.m01 + lhs.m11 * rhs.m11 + lhs.m12 * rhs.m21 + lhs.m13 * rhs.m31,
        m12 = lhs.m10 * rhs.m02 + lhs.m11 * rhs.m12 + lhs.m12 * rhs.m22 + lhs.m13 * rhs.m32,
        m13 = lhs.m10 * rhs.m03 + lhs.m11 * rhs.m13 + lhs.m12 * rhs.m23 + lhs.m13 * rhs.m33,
        m20 = lhs.m20 * rhs.m00 + lhs.m21 * rhs.m10 + lhs.m22 * rhs.m20 + lhs.m23 * rhs.m30,
        m21 = lhs.m20 * rhs.m01 + lhs.m21 * rhs.m11 + lhs.m22 * rhs.m21 + lhs.m23 * rhs.m31,
        m22 = lhs.m20 * rhs.m02 + lhs.m21 * rhs.m12 + lhs.m22 * rhs.m22 + lhs.m23 * rhs.m32,
        m23 = lhs.m20 * rhs.m03 + lhs.m21 * rhs.m13 + lhs.m22 * rhs.m23 + lhs.m23 * rhs.m33,
        m30 = lhs.m30 * rhs.m00 + lhs.m31 * rhs.m10 + lhs.m32 * rhs.m20 + lhs.m33 * rhs.m30,
        m31 = lhs.m30 * rhs.m01 + lhs.m31 * rhs.m11 + lhs.m32 * rhs.m21 + lhs.m33 * rhs.m31,
        m32 = lhs.m30 * rhs.m02 + lhs.m31 * rhs.m12 + lhs.m32 * rhs.m22 + lhs.m33 * rhs.m32,
        m33 = lhs.m30 * rhs.m03 + lhs.m31 * rhs.m13 + lhs.m32 * rhs.m23 + lhs.m33 * rhs.m33,
    };
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }
    public static Color red => new Color(1f, 0f, 0f, 1f);
    public static Color white => new Color(1f, 1f, 1f, 1f);
    public static Color black => new Color(0f, 0f, 0f, 1f);
    public static Color Lerp(Color a, Color b, float t) {
        t = Mathf.Clamp01(t);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
    // Unity compares colours approximately, as 4-vectors.
    public static bool operator ==(Color lhs, Color rhs) {
        float dr = lhs.r - rhs.r, dg = lhs.g - rhs.g, db = lhs.b - rhs.b, da = lhs.a - rhs.a;
        return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
    }
    public static bool operator !=(Color lhs, Color rhs) => !(lhs == rhs);
    public override bool Equals(object other) =>
        other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
    public override int GetHashCode() => r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1;
}

public struct Rect {
    public Rect(float left, float top, float width, float height) {
        x = left; y = top; this.width = width; this.height = height;
    }
    public float x { get; set; }
    public float y { get; set; }
    public float width { get; set; }
    public float height { get; set; }
    // Moving one edge keeps the opposite edge where it was.
    public float xMin { get => x; set { float oldMax = xMax; x = value; width = oldMax - x; } }
    public float xMax { get => width + x; set { width = value - x; } }
    public float yMin { get => y; set { float oldMax = yMax; y = value; height = oldMax - y; } }
    public float yMax { get => height + y; set { height = value - y; } }
    public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    public static bool operator ==(Rect lhs, Rect rhs) =>
        lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
    public static bool operator !=(Rect lhs, Rect rhs) => !(lhs == rhs);
    public override bool Equals(object other) =>
        other is Rect o && x.Equals(o.x) && y.Equals(o.y) && width.Equals(o.width) && height.Equals(o.height);
    public override int GetHashCode() => x.GetHashCode() ^ width.GetHashCode() << 2 ^ y.GetHashCode() >> 2 ^ height.GetHashCode() >> 1;
}

public class RectOffset {
    public RectOffset() { }
    public RectOffset(int left, int right, int top, int bottom) {
        this.left = left; this.right = right; this.top = top; this.bottom = bottom;
    }
    public int left { get; set; }
    public int right { get; set; }
    public int top { get; set; }
    public int bottom { get; set; }
}

public static class Mathf {
    public const float PI = 3.14159274f;
    public const float Infinity = float.PositiveInfinity;
    internal const float Deg2Rad = PI * 2f / 360f;
    internal const float Rad2Deg = 1f / Deg2Rad;
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Abs(float f) => Math.Abs(f);
    public static int Abs(int value) => Math.Abs(value);
    public static float Min(float a, float b) => a < b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
    public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    // Halves round to the even number, as in Unity.
    public static float Round(float f) => (float)Math.Round(f);
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
    public static bool Approximately(float a, float b) =>
        Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), 1.121039E-44f);
    public static float PingPong(float t, float length) {
        t = Repeat(t, length * 2f);
        return length - Abs(t - length);
    }
    public static float DeltaAngle(float current, float target) {
        float d = Repeat(target - current, 360f);
        return d > 180f ? d - 360f : d;
    }
    static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;

    // Improved gradient noise (Perlin's reference permutation) at z = 0, moved into 0..1.
    public static float PerlinNoise(float x, float y) {
        int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
        float xf = x - (float)Math.Floor(x), yf = y - (float)Math.Floor(y);
        float u = Fade(xf), v = Fade(yf);
        int aa = Perm(Perm(xi) + yi), ab = Perm(Perm(xi) + yi + 1);
        int ba = Perm(Perm(xi + 1) + yi), bb = Perm(Perm(xi + 1) + yi + 1);
        float x1 = Lerp(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u);
        float x2 = Lerp(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u);
        return Clamp01((Lerp(x1, x2, v) + 1f) * 0.5f);
    }
    static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);
    static float Lerp(float a, float b, float t) => a + t * (b - a);
    static float Grad(int hash, float x, float y) {
        int h = hash & 15;
        float u = h < 8 ? x : y;
        float v = h < 4 ? y : (h == 12 || h == 14 ? x : 0f);
        return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
    }
    static int Perm(int i) => Permutation[i & 255];
    static readonly int[] Permutation = {
        151, 160, 137, 91, 90, 15, 131, 13, 201, 95, 96, 53, 194, 233, 7, 225, 140, 36, 103, 30, 69, 142,
        8, 99, 37, 240, 21, 10, 23, 190, 6, 148, 247, 120, 234, 75, 0, 26, 197, 62, 94, 252, 219, 203, 117,
        35, 11, 32, 57, 177, 33, 88, 237, 149, 56, 87, 174, 20, 125, 136, 171, 168, 68, 175, 74, 165, 71,
        134, 139, 48, 27, 166, 77, 146, 158, 231, 83, 111, 229, 122, 60, 211, 133, 230, 220, 105, 92, 41,
        55, 46, 245, 40, 244, 102, 143, 54, 65, 25, 63, 161, 1, 216, 80, 73, 209, 76, 132, 187, 208, 89,
        18, 169, 200, 196, 135, 130, 116, 188, 159, 86, 164, 100, 109, 198, 173, 186, 3, 64, 52, 217, 226,
        250, 124, 123, 5, 202, 38, 147, 118, 126, 255, 82, 85, 212, 207, 206, 59, 227, 47, 16, 58, 17, 182,
        189, 28, 42, 223, 183, 170, 213, 119, 248, 152, 2, 44, 154, 163, 70, 221, 153, 101, 155, 167, 43,
        172, 9, 129, 22, 39, 253, 19, 98, 108, 110, 79, 113, 224, 232, 178, 185, 112, 104, 218, 246, 97,
        228, 251, 34, 242, 193, 238, 210, 144, 12, 191, 179, 162, 241, 81, 51, 145, 235, 249, 14, 239, 107,
        49, 192, 214, 31, 181, 199, 106, 157, 184, 84, 204, 176, 115, 121, 50, 45, 127, 4, 150, 254, 138,
        236, 205, 93, 222, 114, 67, 29, 24, 72, 243, 141, 128, 195, 78, 66, 215, 61, 156, 180,
    };
}

// Xorshift128, seeded like Unity's; a fixed starting seed keeps runs repeatable.
public static class Random {
    static int current;
    static uint s0, s1, s2, s3;
    /// <summary>
    /// Unity starts from a seed that differs from run to run. Here every run starts from seed 0
    /// until the seed is set.
    /// </summary>
    static Random() { seed = 0; }
    public static float Range(float min, float max) {
        float t = value;
        return min + (max - min) * t;
    }
    // The maximum is excluded.
    public static int Range(int min, int max) {
        if (min < max)
            return min + (int)(Next() % (uint)(max - min));
        if (min > max)
            return min - (int)(Next() % (uint)(min - max));
        return min;
    }
    // 0..1, both ends included.
    public static float value => (Next() & 0x7FFFFF) * (1f / 8388607f);
    public static int seed {
        get => current;
        set {
            current = value;
            s0 = (uint)value;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }
    }
    static uint Next() {
        uint t = s0 ^ (s0 << 11);
        s0 = s1; s1 = s2; s2 = s3;
        s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
        return s3;
    }
}

public struct Keyframe {
    public Keyframe(float time, float value) { this.time = time; this.value = value; }
    public float time { get; }
    public float value { get; }
}

// Only stored: the game builds curves for AnimationClip.SetCurve and never evaluates them.
public class AnimationCurve {
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
    public Keyframe[] keys { get; }
    /// <summary>
    /// The body is empty here. Unity smooths the in and out tangents of the key at index, but here
    /// the keys stay exactly as given.
    /// </summary>
    public void SmoothTangents(int index, float weight) { }
}

public struct Ray {
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    public Vector3 origin { get; }
    public Vector3 direction { get; }
}

public struct Bounds {
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public Vector3 center { get; }
    public Vector3 size { get; }
    public Vector3 extents => size * 0.5f;
}

public struct LayerMask {
    // Unity's built-in layers keep their numbers; any other name gets the next free user layer.
    static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
        { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 },
    };
    /// <summary>
    /// Unity returns -1 for a name that no layer has. Here each new name instead gets the next
    /// number from 8: the first unknown name gets 8 + 4 - 4 = 8, the next gets 9, and a repeated
    /// name keeps its number. "UI", which is layer 5 in Unity, is not in the table, so it also gets
    /// a user layer.
    /// </summary>
    public static int NameToLayer(string layerName) {
        if (!layers.TryGetValue(layerName, out int layer)) {
            layer = 8 + layers.Count - 4;
            layers[layerName] = layer;
        }
        return layer;
    }
}


}
