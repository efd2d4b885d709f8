// Stand-in for Unity's vector, quaternion, matrix, colour, rect and Mathf math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= math & value types =======================
public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { }
    public static Vector2 zero => default;
    public static Vector2 one => default;
    public static Vector2 up => default;
    public float magnitude => default;
    public static Vector2 Lerp(Vector2 from, Vector2 to, float t) => default;
    public static float Distance(Vector2 a, Vector2 b) => default;
    public static float Angle(Vector2 from, Vector2 to) => default;
    public static Vector2 operator +(Vector2 a, Vector2 b) => default;
    public static Vector2 operator -(Vector2 a, Vector2 b) => default;
    public static Vector2 operator *(Vector2 a, float d) => default;
    public static bool operator ==(Vector2 lhs, Vector2 rhs) => default;
    public static bool operator !=(Vector2 lhs, Vector2 rhs) => default;
    public static implicit operator Vector2(Vector3 v) => default;
    public static implicit operator Vector3(Vector2 v) => default;
    public override bool Equals(object other) => default;
    public override int GetHashCode() => default;
    public override string ToString() => default;
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { }
    public static Vector3 zero => default;
    public static Vector3 one => default;
    public static Vector3 up => default;
    public static Vector3 right => default;
    public static Vector3 forward => default;
    public float magnitude => default;
    public float sqrMagnitude => default;
    public Vector3 normalized => default;
    public void Normalize() { }
    public static Vector3 Lerp(Vector3 from, Vector3 to, float t) => default;
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) => default;
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime) => default;
    public static float Distance(Vector3 a, Vector3 b) => default;
    public static float Angle(Vector3 from, Vector3 to) => default;
    public static float Dot(Vector3 lhs, Vector3 rhs) => default;
    public static float SqrMagnitude(Vector3 a) => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => default;
    public static Vector3 operator -(Vector3 a, Vector3 b) => default;
    public static Vector3 operator -(Vector3 a) => default;
    public static Vector3 operator *(Vector3 a, float d) => default;
    public static Vector3 operator /(Vector3 a, float d) => default;
    public static bool operator ==(Vector3 lhs, Vector3 rhs) => default;
    public static bool operator !=(Vector3 lhs, Vector3 rhs) => default;
    public override bool Equals(object other) => default;
    public override int GetHashCode() => default;
}

public struct Vector4 {
    public static Vector4 operator +(Vector4 a, Vector4 b) => default;
    public static Vector4 operator -(Vector4 a, Vector4 b) => default;
    public static implicit operator Vector3(Vector4 v) => default;
}

public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { }
    public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => default;
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => default;
    public static Quaternion Inverse(Quaternion rotation) => default;
    public static Quaternion identity => default;
    public Vector3 eulerAngles { get => default; set { } }
    public static Quaternion Euler(float x, float y, float z) => default;
    public static Quaternion Slerp(Quaternion from, Quaternion to, float t) => default;
    public static Quaternion Lerp(Quaternion from, Quaternion to, float t) => default;
    public static float Angle(Quaternion a, Quaternion b) => default;
}

public struct Matrix4x4 {
    public Vector4 GetRow(int i) => default;
    public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs) => default;
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { }
    public Color(float r, float g, float b) { }
    public static Color red => default;
    public static Color white => default;
    public static Color black => default;
    public static Color Lerp(Color a, Color b, float t) => default;
    public static bool operator ==(Color lhs, Color rhs) => default;
    public static bool operator !=(Color lhs, Color rhs) => default;
    public override bool Equals(object other) => default;
    public override int GetHashCode() => default;
}

public struct Rect {
    public Rect(float left, float top, float width, float height) { }
    public float x { get; set; }
    public float y { get; set; }
    public float width { get; set; }
    public float height { get; set; }
    public float xMin { get => default; set { } }
    public float xMax { get => default; set { } }
    public float yMin { get => default; set { } }
    public float yMax { get => default; set { } }
    public bool Contains(Vector2 point) => default;
    public static bool operator ==(Rect lhs, Rect rhs) => default;
    public static bool operator !=(Rect lhs, Rect rhs) => default;
    public override bool Equals(object other) => default;
    public override int GetHashCode() => default;
}

public class RectOffset {
    public RectOffset() { }
    public RectOffset(int left, int right, int top, int bottom) { }
    public int left { get; set; }
    public int right { get; set; }
    public int top { get; set; }
    public int bottom { get; set; }
}

public static class Mathf {
    public const float PI = 3.14159274f;
    public const float Infinity = float.PositiveInfinity;
    public static float Sin(float f) => default;
    public static float Cos(float f) => default;
    public static float Sqrt(float f) => default;
    public static float Abs(float f) => default;
    public static int Abs(int value) => default;
    public static float Min(float a, float b) => default;
    public static int Min(int a, int b) => default;
    public static float Max(float a, float b) => default;
    public static int Max(int a, int b) => default;
    public static float Pow(float f, float p) => default;
    public static float Round(float f) => default;
    public static int RoundToInt(float f) => default;
    public static float Clamp(float value, float min, float max) => default;
    public static int Clamp(int value, int min, int max) => default;
    public static float Clamp01(float value) => default;
    public static bool Approximately(float a, float b) => default;
    public static float PingPong(float t, float length) => default;
    public static float DeltaAngle(float current, float target) => default;
    public static float PerlinNoise(float x, float y) => default;
}

public static class Random {
    public static float Range(float min, float max) => default;
    public static int Range(int min, int max) => default;
    public static float value => default;
    public static int seed { get; set; }
}

public struct Keyframe {
    public Keyframe(float time, float value) { }
}

public class AnimationCurve {
    public AnimationCurve(params Keyframe[] keys) { }
    public void SmoothTangents(int index, float weight) { }
}

public struct Ray {
}

public struct Bounds {
    public Vector3 size => default;
    public Vector3 extents => default;
}

public struct LayerMask {
    public static int NameToLayer(string layerName) => default;
}


}
