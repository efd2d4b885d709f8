// Stand-in for Unity's cameras, renderers, materials, textures and the immediate GUI.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class Camera : Behaviour {
    public static Camera main => default;
    public static Camera current => default;
    public static Camera mainCamera => default;
    public Color backgroundColor { get; set; }
    public Matrix4x4 projectionMatrix => default;
    public Matrix4x4 worldToCameraMatrix => default;
    public Vector3 velocity => default;
    public Vector3 WorldToScreenPoint(Vector3 position) => default;
    public Vector3 ScreenToWorldPoint(Vector3 position) => default;
    public Ray ScreenPointToRay(Vector3 position) => default;
}

public class Renderer : Component {
    public bool enabled { get; set; }
    public Material material { get; set; }
    public Material sharedMaterial { get; set; }
    public bool castShadows { get; set; }
    public bool receiveShadows { get; set; }
    public Bounds bounds => default;
}
public class MeshRenderer : Renderer { }
public sealed class TrailRenderer : Renderer {
    public float time { get; set; }
}
public sealed class MeshFilter : Component {
    public Mesh mesh => default;
}

public class Material : Object {
    public Material(Shader shader) { }
    public Shader shader => default;
    public Color color { get; set; }
    public Texture mainTexture { get; set; }
    public int renderQueue { get; set; }
}

public sealed class Shader : Object {
    public static Shader Find(string name) => default;
    public bool isSupported => default;
}

public sealed class Mesh : Object {
    public Vector3[] vertices { get; set; }
    public Vector3[] normals { get; set; }
    public Vector2[] uv { get; set; }
    public Color[] colors { get; set; }
    public int[] triangles { get; set; }
    public void RecalculateBounds() { }
}

public class Texture : Object {
    public int width => default;
    public int height => default;
    public FilterMode filterMode { get; set; }
}
public sealed class Texture2D : Texture {
    public Texture2D(int width, int height) { }
    public void SetPixel(int x, int y, Color color) { }
    public void Apply() { }
}
public sealed class RenderTexture : Texture {
    public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => default;
    public static void ReleaseTemporary(RenderTexture temp) { }
}

public sealed class Graphics {
    public static void Blit(Texture source, RenderTexture dest) { }
    public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
    public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color) { }
}

public sealed class RenderSettings : Object {
    public static bool fog { get; set; }
    public static Color fogColor { get; set; }
    public static float fogDensity { get; set; }
    public static Color ambientLight { get; set; }
}

public sealed class Projector : Behaviour {
}

public class GUIElement : Behaviour { }
public sealed class GUIText : GUIElement {
    public string text { get; set; }
}
public sealed class Font : Object {
}
public sealed class GUIStyle {
    public string name => default;
    public Font font { get; set; }
}

public class GUI {
    public static void Label(Rect position, string text) { }
    public static bool Button(Rect position, string text) => default;
    public static bool Toggle(Rect position, bool value, string text) => default;
    public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => default;
}


}
