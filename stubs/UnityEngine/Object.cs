// Stand-in for Unity's object model: Object, Component, GameObject, Transform, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= object model & lifecycle =======================
public enum HideFlags { DontSave = 4 }
public enum SendMessageOptions { DontRequireReceiver = 1 }
public enum Space { World = 0 }

public class Object {
    static int lastId;
    internal int id = ++lastId;
    internal bool destroyed;
    string objectName;

    public string name { get => GetName(); set => SetName(value); }
    public HideFlags hideFlags { get; set; }
    internal virtual string GetName() => objectName;
    internal virtual void SetName(string value) { objectName = value; }

    public static void Destroy(Object obj) { Scene.DestroyLater(obj); }
    public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }
    public static void DontDestroyOnLoad(Object target) { Scene.Keep(target); }
    public static Object Instantiate(Object original) => Cloner.Instantiate(original, false, default, default);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, true, position, rotation);
    public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
    public static Object[] FindObjectsOfType(Type type) => Scene.FindAll(type);

    // A destroyed object compares equal to null, as in Unity.
    static bool IsNull(Object o) => (object)o == null || o.destroyed;
    public static implicit operator bool(Object exists) => !IsNull(exists);
    public static bool operator ==(Object x, Object y) => IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
    public static bool operator !=(Object x, Object y) => !(x == y);
    public override bool Equals(object o) => (o == null || o is Object) && this == (Object)o;
    public override int GetHashCode() => id;
    public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
    internal Object ShallowCopy() {
        Object copy = (Object)MemberwiseClone();
        copy.id = ++lastId;
        return copy;
    }
}

public class Component : Object {
    internal GameObject owner;
    internal override string GetName() => owner != null ? owner.name : base.GetName();
    internal override void SetName(string value) { if (owner != null) owner.name = value; else base.SetName(value); }
    public Transform transform => owner?.transform;
    public GameObject gameObject => owner;
    public string tag { get => owner.tag; set => owner.tag = value; }
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Collider collider => GetComponent<Collider>();
    public Renderer renderer => GetComponent<Renderer>();
    public AudioSource audio => GetComponent<AudioSource>();
    public Animation animation => GetComponent<Animation>();
    public Camera camera => GetComponent<Camera>();
    public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    public GUIText guiText => GetComponent<GUIText>();
    public ConstantForce constantForce => GetComponent<ConstantForce>();
    public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : Component => owner.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() where T : Component => owner.GetComponentsInChildren<T>();
    public bool CompareTag(string tag) => owner.CompareTag(tag);
}

public class Behaviour : Component {
    bool isEnabled = true;
    public bool enabled {
        get => isEnabled;
        set {
            if (isEnabled == value) return;
            isEnabled = value;
            if (this is MonoBehaviour mb) Scene.UpdateEnabled(mb);
        }
    }
}

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForFixedUpdate : YieldInstruction { }
// Always finished: nothing here loads in the background.
public sealed class AsyncOperation : YieldInstruction {
}

public class MonoBehaviour : Behaviour {
    internal bool awoken, started, onEnableSent;
    public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
    public Coroutine StartCoroutine(string methodName) => Coroutines.Start(this, Messages.Call(this, methodName) as IEnumerator, methodName);
    public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
    public void StopAllCoroutines() { Coroutines.Stop(this, null); }
    public static void print(object message) { Debug.Log(message); }
}

public class ScriptableObject : Object {
}

public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal readonly bool isAsset;
    internal bool keepOnLoad;
    internal Transform transformComponent;
    bool isActive = true;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) {
        this.name = name;
        isAsset = Scene.buildingAssets;
        Scene.Register(this);
        transformComponent = (Transform)Attach(new Transform());
    }
    public Transform transform => transformComponent;
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Renderer renderer => GetComponent<Renderer>();
    public Animation animation => GetComponent<Animation>();
    public int layer { get; set; }
    // Unity 3.5: each object has its own flag; a parent's flag does not switch its children.
    public bool active {
        get => isActive;
        set {
            if (isActive == value) return;
            isActive = value;
            Scene.ActiveChanged(this);
        }
    }
    public void SetActiveRecursively(bool state) {
        active = state;
        foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
    }
    // The setter is for the level setups.
    public string tag { get; set; } = "Untagged";
    /// <summary>
    /// A tag that is not defined just gives false here, while Unity logs an error for it; the tag
    /// property above also takes any string, where Unity throws for one that is not defined.
    /// </summary>
    public bool CompareTag(string tag) => this.tag == tag;

    public Component AddComponent(Type componentType) => Attach((Component)Activator.CreateInstance(componentType, true));
    public Component AddComponent(string className) => AddComponent(Messages.FindType(className));
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    internal Component Attach(Component c) {
        c.owner = this;
        components.Add(c);
        Scene.Added(c);
        return c;
    }

    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
    public Component GetComponentInChildren(Type type) {
        if (!isActive) return null;
        Component c = GetComponent(type);
        if (c != null) return c;
        foreach (Transform child in transform) {
            c = child.gameObject.GetComponentInChildren(type);
            if (c != null) return c;
        }
        return null;
    }
    public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
    public Component[] GetComponents(Type type) => components.FindAll(type.IsInstanceOfType).ToArray();
    public T[] GetComponentsInChildren<T>() where T : Component {
        List<T> found = new List<T>();
        CollectInChildren(found);
        return found.ToArray();
    }
    void CollectInChildren<T>(List<T> found) where T : Component {
        if (!isActive) return;
        foreach (Component c in components) if (c is T t) found.Add(t);
        foreach (Transform child in transform) child.gameObject.CollectInChildren(found);
    }

    /// <summary>
    /// The options argument is ignored. A missing receiver is never reported, which matches
    /// DontRequireReceiver, the only value SendMessageOptions has here; Unity logs an error for a
    /// missing receiver under RequireReceiver.
    /// </summary>
    public void SendMessage(string methodName, SendMessageOptions options) {
        if (!isActive) return;
        foreach (Component c in components.ToArray())
            if (c is MonoBehaviour mb && mb) Messages.Send(mb, methodName);
    }
    public void BroadcastMessage(string methodName, SendMessageOptions options) {
        if (!isActive) return;
        SendMessage(methodName, options);
        foreach (Transform child in transform) child.gameObject.BroadcastMessage(methodName, options);
    }
    public static GameObject Find(string name) => Scene.Find(name);
}

public class Transform : Component, IEnumerable {
    // Scale is never used by the game, so it is always 1.
    Vector3 localPos;
    Quaternion localRot = Quaternion.identity;
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 position {
        get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
        set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
    }
    public Vector3 localPosition { get => localPos; set => localPos = value; }
    public Quaternion rotation {
        get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
        set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }
    public Quaternion localRotation { get => localRot; set => localRot = value; }
    public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value.x, value.y, value.z); }
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;
    // Setting the parent keeps the world position and rotation, as in Unity.
    public Transform parent {
        get => parentTransform;
        set {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = p;
            rotation = r;
        }
    }
    internal Transform root => parentTransform == null ? this : parentTransform.root;
    public void Translate(Vector3 translation) { position = position + rotation * translation; }
    /// <summary>
    /// The relativeTo argument is ignored and the move is always in world space, unlike Unity,
    /// where Space.Self turns the translation by the rotation first; Space here has only World.
    /// </summary>
    public void Translate(Vector3 translation, Space relativeTo) { position = position + translation; }
    public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
    public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
    public void LookAt(Transform target) { LookAt(target.position); }
    public void LookAt(Vector3 worldPosition) {
        Vector3 f = worldPosition - position;
        if (f == Vector3.zero) return;
        rotation = LookRotation(f.normalized, Vector3.up);
    }
    public Vector3 TransformPoint(Vector3 position) => this.position + rotation * position;
    public Vector3 InverseTransformPoint(Vector3 position) => Quaternion.Inverse(rotation) * (position - this.position);
    // A path "a/b" walks down the children by name.
    public Transform Find(string name) {
        Transform t = this;
        foreach (string part in name.Split('/')) {
            t = t.children.Find(c => c.name == part);
            if (t == null) return null;
        }
        return t;
    }
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    // The rotation whose forward is f and whose up is as close to up as it can be.
    static Quaternion LookRotation(Vector3 f, Vector3 up) {
        Vector3 r = Cross(up, f);
        if (r.sqrMagnitude < 1e-12f) r = Cross(Vector3.forward, f);
        r = r.normalized;
        Vector3 u = Cross(f, r);
        float trace = r.x + u.y + f.z;
        if (trace > 0f) {
            float s = (float)Math.Sqrt(trace + 1f) * 2f;
            return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
        }
        if (r.x > u.y && r.x > f.z) {
            float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
            return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
        }
        if (u.y > f.z) {
            float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
            return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
        }
        float t = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
        return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
    }
}


}
