// Stand-in for Unity's colliders, collisions and raycasts: no simulation, only overlapping bounds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// Stand-in members for the level setups: `center` and `size` (a box's, as BoxCollider has in Unity) on
// Collider itself, `radius` on SphereCollider. Bounds ignore rotation.
public class Collider : Component {
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    public PhysicMaterial material { get; set; }
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    internal virtual Vector3 HalfSize => size * 0.5f;
    internal Vector3 Center => transform.position + center;
    internal Rigidbody attachedRigidbody {
        get {
            for (Transform t = transform; t != null; t = t.parent) {
                Rigidbody rb = t.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }
    }
}
public sealed class SphereCollider : Collider {
    public float radius { get; set; } = 0.5f;
    internal override Vector3 HalfSize => new Vector3(radius, radius, radius);
}
public sealed class CapsuleCollider : Collider {
    public float radius { get; set; } = 0.5f;
    public float height { get; set; } = 2f;
    public int direction { get; set; } = 1;
    internal override Vector3 HalfSize {
        get {
            float along = Math.Max(height * 0.5f, radius);
            return new Vector3(direction == 0 ? along : radius, direction == 1 ? along : radius, direction == 2 ? along : radius);
        }
    }
}

// What a collision message tells about the other collider.
public class Collision {
    readonly Collider other;
    internal Collision(Collider other) { this.other = other; }
    public Rigidbody rigidbody => other.attachedRigidbody;
    public Collider collider => other;
    public Transform transform => rigidbody != null ? rigidbody.transform : other.transform;
    public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : other.gameObject;
}

public struct RaycastHit {
    internal Collider hitCollider;
    internal float hitDistance;
    public Collider collider => hitCollider;
    public Vector2 textureCoord => Vector2.zero;
    public Transform transform => hitCollider?.transform;
}

public static class Physics {
    // Overlapping pairs of the last fixed step, by the colliders' ids.
    static readonly Dictionary<(int, int), (Collider, Collider)> touching = new Dictionary<(int, int), (Collider, Collider)>();

    internal static void Reset() { touching.Clear(); }

    static List<Collider> Colliders() {
        List<Collider> list = new List<Collider>();
        foreach (Object o in Scene.objects)
            if (o is Collider c && c.enabled && c.gameObject.active) list.Add(c);
        return list;
    }

    static bool Overlap(Vector3 ca, Vector3 ha, Vector3 cb, Vector3 hb) =>
        Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;

    static bool Moving(Rigidbody rb) => rb != null && !rb.isKinematic;

    // Unity's rules: a trigger pair needs a rigidbody on one side, a collision a non-kinematic one;
    // colliders of one rigidbody never meet, nor do solid colliders of two bodies joined by a joint.
    static bool Meet(Collider a, Collider b) {
        Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
        if (a.gameObject == b.gameObject || ra != null && ra == rb) return false;
        if (a.isTrigger || b.isTrigger) return ra != null || rb != null;
        return (Moving(ra) || Moving(rb)) && !Joined(ra, rb) && !Joined(rb, ra);
    }

    static bool Joined(Rigidbody body, Rigidbody other) {
        if (body == null || other == null) return false;
        foreach (Component c in body.gameObject.components) if (c is Joint j && j.connectedBody == other) return true;
        return false;
    }

    // Each fixed step: Enter for pairs that start to overlap, Stay while they do, Exit when they part.
    // A pair whose collider is disabled, deactivated or destroyed is dropped without Exit, as in Unity.
    internal static void Step() {
        List<Collider> list = Colliders();
        Vector3[] centers = list.ConvertAll(c => c.Center).ToArray(), halves = list.ConvertAll(c => c.HalfSize).ToArray();
        Dictionary<(int, int), (Collider, Collider)> now = new Dictionary<(int, int), (Collider, Collider)>();
        for (int i = 0; i < list.Count; i++)
            for (int j = i + 1; j < list.Count; j++)
                if (Overlap(centers[i], halves[i], centers[j], halves[j]) && Meet(list[i], list[j])) now[(list[i].id, list[j].id)] = (list[i], list[j]);
        foreach (KeyValuePair<(int, int), (Collider, Collider)> p in now)
            Send(p.Value.Item1, p.Value.Item2, touching.ContainsKey(p.Key) ? "Stay" : "Enter");
        foreach (KeyValuePair<(int, int), (Collider, Collider)> p in touching) {
            (Collider a, Collider b) = p.Value;
            if (!now.ContainsKey(p.Key) && a && b && a.enabled && b.enabled && a.gameObject.active && b.gameObject.active)
                Send(a, b, "Exit");
        }
        touching.Clear();
        foreach (KeyValuePair<(int, int), (Collider, Collider)> p in now) touching[p.Key] = p.Value;
    }

    static void Send(Collider a, Collider b, string when) {
        bool trigger = a.isTrigger || b.isTrigger;
        SendTo(a, trigger ? "OnTrigger" + when : "OnCollision" + when, trigger ? (object)b : new Collision(b));
        SendTo(b, trigger ? "OnTrigger" + when : "OnCollision" + when, trigger ? (object)a : new Collision(a));
    }

    // To the scripts on the collider's object, and on its rigidbody's object if that is another one.
    static void SendTo(Collider c, string message, object arg) {
        if (!c) return;
        Rigidbody rb = c.attachedRigidbody;
        SendToObject(c.gameObject, message, arg);
        if (rb != null && rb.gameObject != c.gameObject) SendToObject(rb.gameObject, message, arg);
    }

    static void SendToObject(GameObject go, string message, object arg) {
        foreach (Component comp in go.components.ToArray())
            if (comp is MonoBehaviour mb && mb && mb.awoken) Messages.Send(mb, message, arg);
    }

    // The nearest collider bounds the ray meets.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
        hitInfo = default;
        foreach (Collider c in Colliders()) {
            float d = Distance(ray, c);
            if (d >= 0 && (hitInfo.hitCollider == null || d < hitInfo.hitDistance)) {
                hitInfo.hitCollider = c;
                hitInfo.hitDistance = d;
            }
        }
        return hitInfo.hitCollider != null;
    }

    // Slab test against the collider's box; -1 when missed.
    static float Distance(Ray ray, Collider c) {
        Vector3 o = ray.origin, dir = ray.direction, lo = c.Center - c.HalfSize, hi = c.Center + c.HalfSize;
        float near = 0f, far = float.PositiveInfinity;
        float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
        for (int i = 0; i < 3; i++) {
            if (Math.Abs(ds[i]) < 1e-9f) {
                if (os[i] < los[i] || os[i] > his[i]) return -1f;
                continue;
            }
            float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            if (near > far) return -1f;
        }
        return near;
    }
}


}
