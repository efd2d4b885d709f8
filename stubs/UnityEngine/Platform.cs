// Stand-in for Unity's application, screen, time, input, PlayerPrefs, Resources, logging and web access.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= app & platform =======================
public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }
public enum ScreenOrientation { LandscapeRight = 4 }

public static class Application {
    public static void LoadLevel(string name) { }
    public static int loadedLevel => default;
    public static string loadedLevelName => default;
    public static void Quit() { }
    public static void OpenURL(string url) { }
    public static bool isEditor => default;
    public static RuntimePlatform platform => default;
    public static string persistentDataPath => default;
    public static int targetFrameRate { get; set; }
}

public static class Screen {
    public static int width => default;
    public static int height => default;
    public static ScreenOrientation orientation => default;
}

public static class Time {
    public static float time => default;
    public static float deltaTime => default;
    public static float fixedDeltaTime => default;
    public static float timeScale => default;
}

public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

public struct Touch {
    public Vector2 position => default;
    public Vector2 deltaPosition => default;
    public TouchPhase phase => default;
}

public static class Input {
    public static Touch GetTouch(int index) => default;
    public static int touchCount => default;
    public static Touch[] touches => default;
    public static bool multiTouchEnabled { get; set; }
    public static Vector3 acceleration => default;
    public static Vector3 mousePosition => default;
    public static bool anyKeyDown => default;
    public static float GetAxis(string axisName) => default;
    public static bool GetButton(string buttonName) => default;
    public static bool GetKeyDown(KeyCode key) => default;
}

public enum KeyCode { Escape = 27, D = 100, Q = 113 }

public static class PlayerPrefs {
    public static int GetInt(string key) => default;
    public static int GetInt(string key, int defaultValue) => default;
    public static void SetInt(string key, int value) { }
    public static float GetFloat(string key, float defaultValue) => default;
    public static void SetFloat(string key, float value) { }
    public static void Save() { }
}

public static class Resources {
    public static Object Load(string path) => default;
    public static AsyncOperation UnloadUnusedAssets() => default;
}

public static class SystemInfo {
    public static string deviceModel => default;
    public static string deviceName => default;
    public static string deviceUniqueIdentifier => default;
    public static string graphicsDeviceName => default;
    public static string graphicsDeviceVendor => default;
    public static string graphicsDeviceVersion => default;
    public static int graphicsMemorySize => default;
    public static string operatingSystem => default;
    public static bool supportsImageEffects => default;
    public static bool supportsRenderTextures => default;
    public static bool supportsShadows => default;
}

public static class QualitySettings {
    public static void SetQualityLevel(int index) { }
    public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
}

public static class Debug {
    public static void Log(object message) { }
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

public sealed class WWW : IDisposable {
    public WWW(string url, WWWForm form) { }
    public void Dispose() { }
}

public sealed class WWWForm {
    public WWWForm() { }
    public void AddField(string fieldName, string value) { }
}

public class TextAsset : Object {
    public string text => default;
}

public enum EventType { Repaint = 7 }
public sealed class Event {
    public static Event current => default;
    public EventType type => default;
}
public enum FilterMode { Point = 0 }


}
