// Stand-in for Unity's cameras, renderers, materials, textures and the immediate GUI.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// A perspective camera with Unity's default field of view and clip planes over the whole screen.
public sealed class Camera : Behaviour {
    const float FieldOfView = 60f, Near = 0.3f, Far = 1000f;

    // The first enabled camera tagged "MainCamera", else the first camera.
    public static Camera main {
        get {
            Object[] cameras = FindObjectsOfType(typeof(Camera));
            if (cameras == null || cameras.Length == 0)
                return null;
            foreach (Camera c in cameras)
                if (c.enabled && c.CompareTag("MainCamera"))
                    return c;
            return (Camera)cameras[0];
        }
    }
    // The camera rendering right now: null outside its render callbacks, and nothing renders here.
    public static Camera current => null;
    public static Camera mainCamera => main;
    public Color backgroundColor { get; set; }

    static float Aspect => (float)Screen.width / Screen.height;
    static float TanHalfFov => (float)Math.Tan(FieldOfView * 0.5f * Mathf.PI / 180f);

    public Matrix4x4 projectionMatrix {
        get {
            float cot = 1f / TanHalfFov;
            return new Matrix4x4 {
                m00 = cot / Aspect,
                m11 = cot,
                m22 = -(Far + Near) / (Far - Near),
                m23 = -2f * Far * Near / (Far - Near),
                m32 = -1f,
            };
        }
    }
    // Camera space looks down -z, as in Unity.
    public Matrix4x4 worldToCameraMatrix {
        get {
            Quaternion q = transform.rotation;
            Vector3 p = transform.position;
            Vector3 r = q * Vector3.right, u = q * Vector3.up, f = q * Vector3.forward;
            return new Matrix4x4 {
                m00 = r.x, m01 = r.y, m02 = r.z, m03 = -Vector3.Dot(r, p),
                m10 = u.x, m11 = u.y, m12 = u.z, m13 = -Vector3.Dot(u, p),
                m20 = -f.x, m21 = -f.y, m22 = -f.z, m23 = Vector3.Dot(f, p),
                m33 = 1f,
            };
        }
    }
    public Vector3 velocity => Vector3.zero;

    // Screen pixels from the bottom left; z is the distance in front of the camera.
    public Vector3 WorldToScreenPoint(Vector3 position) {
        Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        float h = v.z * TanHalfFov;
        return new Vector3((v.x / (h * Aspect) + 1f) * 0.5f * Screen.width, (v.y / h + 1f) * 0.5f * Screen.height, v.z);
    }
    public Vector3 ScreenToWorldPoint(Vector3 position) {
        float h = position.z * TanHalfFov;
        Vector3 v = new Vector3((position.x * 2f / Screen.width - 1f) * h * Aspect, (position.y * 2f / Screen.height - 1f) * h, position.z);
        return transform.position + transform.rotation * v;
    }
    // From the near plane, away from the camera.
    public Ray ScreenPointToRay(Vector3 position) {
        Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, Near));
        return new Ray(origin, origin - transform.position);
    }
}

public class Renderer : Component {
    public bool enabled { get; set; } = true;
    // One material per renderer: material and sharedMaterial are the same here.
    public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    public Material sharedMaterial { get; set; }
    public bool castShadows { get; set; } = true;
    public bool receiveShadows { get; set; } = true;
    // A unit box around the object (there is no geometry).
    public Bounds bounds => new Bounds(transform.position, Vector3.one);
}
public class MeshRenderer : Renderer { }
public sealed class TrailRenderer : Renderer {
    public float time { get; set; }
}
public sealed class MeshFilter : Component {
    Mesh shared;
    public Mesh mesh => shared ??= new Mesh();
}

public class Material : Object {
    public Material(Shader shader) { this.shader = shader; }
    public Shader shader { get; }
    public Color color { get; set; } = Color.white;
    public Texture mainTexture { get; set; }
    public int renderQueue { get; set; }
}

public sealed class Shader : Object {
    public static Shader Find(string name) => new Shader { name = name };
    public bool isSupported => true;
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
    public int width { get; internal set; }
    public int height { get; internal set; }
    public FilterMode filterMode { get; set; }
}
public sealed class Texture2D : Texture {
    readonly Color[] pixels;
    public Texture2D(int width, int height) {
        this.width = width;
        this.height = height;
        pixels = new Color[width * height];
    }
    // Coordinates outside the texture repeat, as with Unity's default wrap mode.
    public void SetPixel(int x, int y, Color color) {
        x = (x % width + width) % width;
        y = (y % height + height) % height;
        pixels[y * width + x] = color;
    }
    public void Apply() { }
}
public sealed class RenderTexture : Texture {
    public static RenderTexture GetTemporary(int width, int height, int depthBuffer) =>
        new RenderTexture { width = width, height = height };
    public static void ReleaseTemporary(RenderTexture temp) { }
}

public sealed class Graphics {
    public static void Blit(Texture source, RenderTexture dest) { }
    public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
    public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color) { }
}

// Unity's default scene settings.
public sealed class RenderSettings : Object {
    public static bool fog { get; set; }
    public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
    public static float fogDensity { get; set; } = 0.01f;
    public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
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
    public string name { get; set; }
    public Font font { get; set; }
}

// Nothing is drawn: each control is kept for Engine.GUIControls and answers this frame's touch (touches do not
// move here, so one that ends inside a control began there). A button is clicked, and a toggle flips, when the
// touch ends inside it, as Unity's click on mouse up; a vertical slider takes the value at the touch's height
// (top to bottom) while the touch is inside it.
public class GUI {
    internal static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();

    // This frame's touch, in GUI coordinates (origin top-left), if it is inside rect.
    static bool Touched(Rect rect, out Touch touch, out float y) {
        touch = Input.touchCount > 0 ? Input.GetTouch(0) : default;
        y = Screen.height - touch.position.y;
        return Input.touchCount > 0 && rect.Contains(new Vector2(touch.position.x, y));
    }

    static bool Clicked(string kind, Rect rect, string text) {
        drawn.Add((kind, rect, text));
        return Touched(rect, out Touch touch, out _) && touch.phase == TouchPhase.Ended;
    }

    public static void Label(Rect position, string text) { drawn.Add(("Label", position, text)); }
    public static bool Button(Rect position, string text) => Clicked("Button", position, text);
    public static bool Toggle(Rect position, bool value, string text) => Clicked(value ? "Toggle on" : "Toggle off", position, text) != value;
    public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) {
        drawn.Add(("VerticalSlider", position, null));
        return Touched(position, out _, out float y) ? topValue + (bottomValue - topValue) * (y - position.y) / position.height : value;
    }
}


}
