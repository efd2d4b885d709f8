// Stand-in only (no such class in Unity): the control panel through which the player and the tests drive the engine.
//
//   Reset(dataPath)                      forgets every object, asset, resource, input, pref and level; time 0, frame
//                                        time 0.02 s; persistentDataPath = dataPath; screen 480 x 320 (Output is kept)
//   Output / Log(line)                   where Debug.Log and the engine's log lines go (default: standard output)
//   SetLevels(buildOrder, build)         the level names in build order (Application.loadedLevel is the index)
//                                        and the callback that builds a level by name
//   LoadLevel(name)                      loads a level at once (the first level); Application.LoadLevel waits
//                                        for the end of the frame
//   RunFrames(count) / RunSeconds(s)     runs the game; stops early once Application.Quit was called
//   FrameTime                            the game time of each frame (default 0.02 s): Time.deltaTime and
//                                        Time.fixedDeltaTime (one fixed step per frame); set it to run slower
//                                        or faster frames, exactly repeated
//   QueueTouch(position, seconds)        a touch at Unity screen coordinates (origin bottom-left): Began, then
//                                        Stationary until `seconds` have passed, then Ended (0 = a tap:
//                                        Began, Ended on the next frame); queued input runs one after another
//   QueueDrag(from[], to[], seconds)     one finger a pair, all at once: Began at from, Moved frames on the way,
//                                        Ended at to after `seconds` (a drag, or a pinch with two fingers)
//   QueueKey(key)                        a key down for one frame, in the same queue
//   GUIControls                          the controls that GUI drew in the last OnGUI pass: kind (Button, Toggle on,
//                                        Toggle off, VerticalSlider, Label), rect in GUI coordinates, text (null
//                                        for a slider)
//   QualityLevel                         the level that QualitySettings was last set to
//   Acceleration                         an input value that holds until changed
//   ScreenWidth / ScreenHeight           Screen.width / height
//   RegisterResource(path, asset|build)  what Resources.Load(path) returns (a build callback runs once, lazily)
//   Prefab(name, setup)                  an asset game object built once per Reset: setup runs with no messages,
//                                        and the objects it makes stay out of the scene
//   Prefs                                the PlayerPrefs as the game reads them now, "key = value" sorted by key
//   QuitRequested                        Application.Quit was called
//   Shutdown()                           what the player does when it quits: writes the PlayerPrefs
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Engine {
    static IList<string> levels = new string[0];
    static Action<string> buildLevel;
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public static TextWriter Output { get; set; } = Console.Out;
    public static int ScreenWidth { get; set; } = 480;
    public static int ScreenHeight { get; set; } = 320;
    public static bool QuitRequested { get; internal set; }
    public static float FrameTime { get => Loop.step; set => Loop.SetStep(value); }
    public static IReadOnlyList<(string kind, Rect rect, string text)> GUIControls => GUI.drawn;
    public static int QualityLevel => QualitySettings.level;

    public static void Log(string line) { Output.WriteLine(line); }
    internal static void LogError(string message) { Log("Error: " + message); }
    internal static void LogException(Exception e) {
        LogError(e.GetType().Name + ": " + e.Message);
        if (e.StackTrace != null) Log(e.StackTrace);
    }

    public static void Reset(string dataPath) {
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scene.Reset();
        Coroutines.Reset();
        Loop.Reset();
        Input.Reset();
        Resources.Reset();
        PlayerPrefs.Reset();
        Physics.Reset();
        Application.Reset(dataPath);
        prefabs.Clear();
        levels = new string[0];
        buildLevel = null;
        ScreenWidth = 480;
        ScreenHeight = 320;
        QuitRequested = false;
    }

    public static void SetLevels(IList<string> buildOrder, Action<string> build) {
        levels = buildOrder;
        buildLevel = build;
    }

    internal static int LevelIndex(string name) => levels.IndexOf(name);

    public static void LoadLevel(string name) {
        int index = LevelIndex(name);
        if (index < 0) {
            Application.LogUnknownLevel(name);
            return;
        }
        Log("Application.LoadLevel: " + name + " (" + index + ")");
        Application.SetLevel(name, index);
        Scene.LoadLevel(() => buildLevel(name));
    }

    public static void RunFrames(int count) {
        for (int i = 0; i < count && !QuitRequested; i++) Loop.RunFrame();
    }

    public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds / Loop.step)); }

    public static void QueueTouch(Vector2 position, float seconds) { Input.Queue(new[] { position }, new[] { position }, seconds); }
    public static void QueueDrag(Vector2[] from, Vector2[] to, float seconds) { Input.Queue(from, to, seconds); }
    public static void QueueKey(KeyCode key) { Input.Queue(key); }
    public static Vector3 Acceleration { get => Input.acceleration; set => Input.accelerationValue = value; }

    public static void RegisterResource(string path, Object asset) { Resources.registered[path] = () => asset; }
    public static void RegisterResource(string path, Func<Object> build) { Resources.registered[path] = build; }

    public static GameObject Prefab(string name, Action<GameObject> setup) {
        if (prefabs.TryGetValue(name, out GameObject prefab)) return prefab;
        Scene.BuildAssets(() => {
            prefab = new GameObject(name);
            setup(prefab);
        });
        return prefabs[name] = prefab;
    }

    public static IEnumerable<string> Prefs => PlayerPrefs.All.Select(p => p.Key + " = " + PlayerPrefs.Format(p.Value));

    public static void Shutdown() { PlayerPrefs.Save(); }
}

}
