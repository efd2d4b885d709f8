// Stand-in for Unity's application, screen, time, input, PlayerPrefs, Resources, logging and web access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

// ======================= app & platform =======================
public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }
public enum ScreenOrientation { LandscapeRight = 4 }

public static class Application {
    static string levelName;
    static int levelIndex;
    static string dataPath;

    internal static void Reset(string path) {
        // The device always has this folder.
        dataPath = Directory.CreateDirectory(path).FullName;
        levelName = "";
        levelIndex = -1;
        targetFrameRate = 0;
    }
    internal static void SetLevel(string name, int index) {
        levelName = name;
        levelIndex = index;
    }
    internal static void LogUnknownLevel(string name) {
        Engine.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
    }

    // The level is loaded at the end of the frame; an unknown one is refused at once, as in Unity.
    public static void LoadLevel(string name) {
        if (Engine.LevelIndex(name) < 0) LogUnknownLevel(name);
        else Loop.pendingLevel = name;
    }
    public static int loadedLevel => levelIndex;
    public static string loadedLevelName => levelName;
    public static void Quit() {
        Engine.Log("Application.Quit");
        Engine.QuitRequested = true;
    }
    /// <summary>
    /// Only logs the address, while Unity hands it to the device to open.
    /// </summary>
    public static void OpenURL(string url) { Engine.Log("Application.OpenURL: " + url); }
    /// <summary>
    /// Both values are fixed here, while Unity reports whether it runs in the editor and which
    /// platform is actually running.
    /// </summary>
    public static bool isEditor => false;
    public static RuntimePlatform platform => RuntimePlatform.Android;
    public static string persistentDataPath => dataPath;
    public static int targetFrameRate { get; set; }
}

public static class Screen {
    public static int width => Engine.ScreenWidth;
    public static int height => Engine.ScreenHeight;
    /// <summary>
    /// Fixed and read-only here, while in Unity the orientation follows the device and can be set.
    /// </summary>
    public static ScreenOrientation orientation => ScreenOrientation.LandscapeRight;
}

public static class Time {
    public static float time => (float)Loop.time;
    /// <summary>
    /// Both read the loop's single fixed step, so every frame lasts the same time, while in Unity
    /// deltaTime is each frame's measured duration.
    /// </summary>
    public static float deltaTime => Loop.step;
    public static float fixedDeltaTime => Loop.step;
    /// <summary>
    /// Always 1 and read-only here, while in Unity timeScale can be set to slow down or pause time.
    /// </summary>
    public static float timeScale => 1f;
}

public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

public struct Touch {
    internal Vector2 pos, delta;
    internal TouchPhase touchPhase;
    internal int finger;
    public int fingerId => finger;
    public Vector2 position => pos;
    public Vector2 deltaPosition => delta;
    public TouchPhase phase => touchPhase;
}

// Input comes from Engine: touches and keys queued for the next frames, and an acceleration that holds until changed.
public static class Input {
    sealed class Gesture {
        public KeyCode? key;
        public Vector2[] from, to;
        public int middleFrames, frame;
    }
    static readonly Queue<Gesture> queue = new Queue<Gesture>();
    static Gesture current;
    static Touch[] frameTouches = new Touch[0];
    static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    internal static Vector3 accelerationValue;

    internal static void Reset() {
        queue.Clear();
        current = null;
        frameTouches = new Touch[0];
        keysDown.Clear();
        accelerationValue = Vector3.zero;
    }

    internal static void Queue(Vector2[] from, Vector2[] to, float seconds) {
        queue.Enqueue(new Gesture { from = from, to = to, middleFrames = Math.Max(0, (int)Math.Round(seconds / Loop.step) - 1) });
    }
    internal static void Queue(KeyCode key) { queue.Enqueue(new Gesture { key = key }); }

    // One queued gesture at a time: a key is down for one frame; each finger of a touch is Began at its start, then
    // Stationary frames, or Moved frames that reach its end, then Ended there.
    internal static void BeginFrame() {
        frameTouches = new Touch[0];
        keysDown.Clear();
        if (current == null && queue.Count > 0) current = queue.Dequeue();
        if (current == null) return;
        if (current.key != null) {
            keysDown.Add(current.key.Value);
            current = null;
            return;
        }
        Gesture g = current;
        TouchPhase phase = g.frame == 0 ? TouchPhase.Began : g.frame <= g.middleFrames ? TouchPhase.Stationary : TouchPhase.Ended;
        frameTouches = new Touch[g.from.Length];
        for (int i = 0; i < g.from.Length; i++) {
            Vector2 at = Vector2.Lerp(g.from[i], g.to[i], g.frame / (float)Math.Max(1, g.middleFrames));
            Vector2 before = g.frame == 0 ? at : Vector2.Lerp(g.from[i], g.to[i], (g.frame - 1) / (float)Math.Max(1, g.middleFrames));
            TouchPhase fingerPhase = phase == TouchPhase.Stationary && at != before ? TouchPhase.Moved : phase;
            frameTouches[i] = new Touch { pos = at, delta = at - before, touchPhase = fingerPhase, finger = i };
        }
        g.frame++;
        if (phase == TouchPhase.Ended) current = null;
    }

    public static Touch GetTouch(int index) => frameTouches[index];
    public static int touchCount => frameTouches.Length;
    public static Touch[] touches => (Touch[])frameTouches.Clone();
    public static bool multiTouchEnabled { get; set; }
    public static Vector3 acceleration => accelerationValue;
    // The device has no mouse, axes or buttons: they stay at rest.
    public static Vector3 mousePosition => Vector3.zero;
    public static bool anyKeyDown => keysDown.Count > 0;
    public static float GetAxis(string axisName) => 0f;
    public static bool GetButton(string buttonName) => false;
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public enum KeyCode { Escape = 27, D = 100, Q = 113 }

// Kept in the text file prefs.txt in persistentDataPath, one "type<TAB>key<TAB>value" line per key.
public static class PlayerPrefs {
    const string FileName = "prefs.txt";
    static SortedDictionary<string, object> values;

    internal static void Reset() { values = null; }

    static SortedDictionary<string, object> Values {
        get {
            if (values != null) return values;
            values = new SortedDictionary<string, object>(StringComparer.Ordinal);
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (!File.Exists(path)) return values;
            foreach (string line in File.ReadAllLines(path)) {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                if (parts[0] == "int") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else if (parts[0] == "float") values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
            return values;
        }
    }

    // The values as the game would read them now, sorted by key.
    internal static IEnumerable<KeyValuePair<string, object>> All => Values;

    internal static string Format(object v) => v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : ((int)v).ToString(CultureInfo.InvariantCulture);

    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static void SetInt(string key, int value) { Values[key] = value; }
    public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
    public static void SetFloat(string key, float value) { Values[key] = value; }
    public static void Save() {
        if (values == null) return;
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, FileName),
            values.Select(p => (p.Value is float ? "float" : "int") + "\t" + p.Key + "\t" + Format(p.Value)));
    }
}

// Registered assets first, else the files in the Resources folder beside the game's output.
public static class Resources {
    internal static readonly Dictionary<string, Func<Object>> registered = new Dictionary<string, Func<Object>>();
    static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

    internal static void Reset() {
        registered.Clear();
        loaded.Clear();
    }

    public static Object Load(string path) {
        if (loaded.TryGetValue(path, out Object found)) return found;
        if (registered.TryGetValue(path, out Func<Object> build)) Scene.BuildAssets(() => found = build());
        else found = LoadFile(path);
        return loaded[path] = found;
    }

    static Object LoadFile(string path) {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        string name = Path.GetFileName(path);
        foreach (string ext in new[] { ".txt", ".bytes" })
            if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = name, data = File.ReadAllBytes(file + ext) };
        if (File.Exists(file + ".png")) {
            byte[] head = new byte[24];
            using (FileStream s = File.OpenRead(file + ".png")) s.ReadExactly(head);
            // Only the width and height are read from the file's header and the pixels are never
            // loaded, while Unity imports the whole image.
            return new Texture2D(BigEndian(head, 16), BigEndian(head, 20)) { name = name };
        }
        return null;
    }

    static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

    /// <summary>
    /// Unloads nothing, so assets stay in the loaded cache, while Unity frees assets that are no
    /// longer referenced.
    /// </summary>
    public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
}

/// <summary>
/// Every value here is a fixed answer, while Unity reports those of the device it runs on.
/// </summary>
public static class SystemInfo {
    public static string deviceModel => "Android phone";
    public static string deviceName => "Android phone";
    public static string deviceUniqueIdentifier => "0123456789abcdef";
    public static string graphicsDeviceName => "OpenGL ES 2.0";
    public static string graphicsDeviceVendor => "Stand-in";
    public static string graphicsDeviceVersion => "OpenGL ES 2.0";
    public static int graphicsMemorySize => 256;
    public static string operatingSystem => "Android OS 2.3";
    public static bool supportsImageEffects => true;
    public static bool supportsRenderTextures => true;
    public static bool supportsShadows => false;
}

public static class QualitySettings {
    internal static int level;
    public static void SetQualityLevel(int index) { level = index; }
    /// <summary>
    /// Only the index is stored and the second argument is ignored, while Unity applies the chosen
    /// quality settings.
    /// </summary>
    public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
}

public static class Debug {
    public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
    /// <summary>
    /// Draws nothing, while Unity draws the line in the editor's Scene view.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

// Never reaches the network: logs the request and finishes with an error at once.
public sealed class WWW : IDisposable {
    public WWW(string url, WWWForm form) {
        Engine.Log("WWW: " + url + (form.fields.Count > 0 ? " " : "") + string.Join("&", form.fields.Select(f => f.Key + "=" + f.Value)) + " (error: no network)");
    }
    public void Dispose() { }
}

public sealed class WWWForm {
    internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
    public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
}

public class TextAsset : Object {
    readonly string content;
    // Stand-in: the level setups may make one from a string, as later Unity versions can.
    public TextAsset(string text) { content = text; }
    internal byte[] data;
    public string text => content;
    public byte[] bytes => data;
}

public enum EventType { Repaint = 7 }
// OnGUI runs once per frame, as the repaint.
public sealed class Event {
    static readonly Event repaint = new Event();
    public static Event current => repaint;
    public EventType type => EventType.Repaint;
}
public enum FilterMode { Point = 0 }


}
