// Stand-in for Unity's scene: the registry of live objects, Awake/OnEnable/OnDisable, Destroy and level loading.
using System;
using System.Collections.Generic;

namespace UnityEngine {

internal static class Scene {
    // Live scene objects (game objects and their components) in creation order.
    internal static readonly List<Object> objects = new List<Object>();
    internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
    internal static readonly List<Object> pendingDestroy = new List<Object>();
    // While a level is built, Awake/OnEnable wait here until the builder returns.
    static List<MonoBehaviour> deferred;
    internal static bool buildingAssets;

    internal static void Reset() {
        foreach (Object o in objects) o.destroyed = true;
        objects.Clear();
        pendingStart.Clear();
        pendingDestroy.Clear();
        deferred = null;
        buildingAssets = false;
    }

    internal static void Register(GameObject go) {
        if (!go.isAsset) objects.Add(go);
    }

    internal static void Added(Component c) {
        if (c.owner.isAsset) return;
        objects.Add(c);
        if (!(c is MonoBehaviour mb)) return;
        if (deferred != null) deferred.Add(mb);
        else if (c.owner.active) Awake(mb);
    }

    // Runs Awake, then OnEnable if enabled, and queues Start.
    internal static void Awake(MonoBehaviour mb) {
        if (mb.awoken || !mb) return;
        mb.awoken = true;
        Messages.Send(mb, "Awake");
        pendingStart.Add(mb);
        UpdateEnabled(mb);
    }

    internal static void AwakeAll(List<MonoBehaviour> list) {
        foreach (MonoBehaviour mb in list)
            if (mb && mb.gameObject.active) Awake(mb);
    }

    // Sends OnEnable or OnDisable when the behaviour's effective state changes.
    internal static void UpdateEnabled(MonoBehaviour mb) {
        bool on = mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.active;
        if (on == mb.onEnableSent) return;
        mb.onEnableSent = on;
        Messages.Send(mb, on ? "OnEnable" : "OnDisable");
    }

    internal static void ActiveChanged(GameObject go) {
        if (go.isAsset || go.destroyed) return;
        foreach (Component c in go.components.ToArray()) {
            if (!(c is MonoBehaviour mb) || !mb) continue;
            if (!go.active) Coroutines.Stop(mb, null);
            if (!go.active || mb.awoken) UpdateEnabled(mb);
            else if (deferred == null) Awake(mb);
            else if (!deferred.Contains(mb)) deferred.Add(mb);
        }
    }

    // Builds a level or a clone: Awake/OnEnable of everything made inside wait until build returns.
    internal static void Build(Action build) {
        List<MonoBehaviour> outer = deferred;
        List<MonoBehaviour> list = deferred = new List<MonoBehaviour>();
        try {
            build();
        } finally {
            deferred = outer;
        }
        if (outer != null) outer.AddRange(list);
        else AwakeAll(list);
    }

    internal static void BuildAssets(Action build) {
        bool outer = buildingAssets;
        buildingAssets = true;
        try {
            build();
        } finally {
            buildingAssets = outer;
        }
    }

    internal static Object[] FindAll(Type type) {
        List<Object> found = new List<Object>();
        foreach (Object o in objects) {
            if (!type.IsInstanceOfType(o)) continue;
            GameObject go = o as GameObject ?? ((Component)o).owner;
            if (go.active) found.Add(o);
        }
        Array result = Array.CreateInstance(type, found.Count);
        for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
        return (Object[])result;
    }

    /// <summary>
    /// Compares whole names only, so a name containing '/' is not read as a path through the
    /// hierarchy, as it is in Unity's GameObject.Find.
    /// </summary>
    internal static GameObject Find(string name) {
        foreach (Object o in objects)
            if (o is GameObject go && go.active && go.name == name) return go;
        return null;
    }

    internal static void Keep(Object target) {
        GameObject go = target as GameObject ?? (target as Component)?.owner;
        if (go != null) go.transform.root.gameObject.keepOnLoad = true;
    }

    internal static void DestroyLater(Object obj) {
        if (obj && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
    }

    internal static bool Doomed(Component c) {
        if (pendingDestroy.Contains(c)) return true;
        for (Transform t = c.transform; t != null; t = t.parent) if (pendingDestroy.Contains(t.gameObject)) return true;
        return false;
    }

    internal static void DestroyPending() {
        while (pendingDestroy.Count > 0) {
            Object[] list = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in list) DestroyNow(o);
        }
    }

    internal static void DestroyNow(Object obj) {
        if (!obj) return;
        if (obj is GameObject go) {
            // Every script of the object hears OnDisable and OnDestroy while all its components are still there.
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Farewell(mb);
            foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go.transform);
            objects.Remove(go);
            go.transform.destroyed = true;
            go.destroyed = true;
        } else if (obj is Component c) {
            // Unity refuses to destroy a Transform on its own.
            if (!(c is Transform)) DestroyComponent(c);
        } else {
            obj.destroyed = true;
        }
    }

    static void Farewell(MonoBehaviour mb) {
        Coroutines.Stop(mb, null);
        if (mb.onEnableSent) {
            mb.onEnableSent = false;
            Messages.Send(mb, "OnDisable");
        }
        if (mb.awoken) {
            mb.awoken = false;
            Messages.Send(mb, "OnDestroy");
        }
    }

    static void DestroyComponent(Component c) {
        if (c is MonoBehaviour mb) Farewell(mb);
        c.owner.components.Remove(c);
        objects.Remove(c);
        c.destroyed = true;
    }

    // Destroys every scene object not kept by DontDestroyOnLoad, then builds the level.
    internal static void LoadLevel(Action build) {
        DestroyPending();
        foreach (Object o in objects.ToArray())
            if (o is GameObject go && go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
        Build(build);
    }
}

}
