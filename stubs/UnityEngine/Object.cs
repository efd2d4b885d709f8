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
    public string name { get; set; }
    public HideFlags hideFlags { get; set; }
    public static void Destroy(Object obj) { }
    public static void DestroyImmediate(Object obj) { }
    public static void DontDestroyOnLoad(Object target) { }
    public static Object Instantiate(Object original) => default;
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => default;
    public static Object FindObjectOfType(Type type) => default;
    public static Object[] FindObjectsOfType(Type type) => default;
    public static implicit operator bool(Object exists) => default;
    public static bool operator ==(Object x, Object y) => default;
    public static bool operator !=(Object x, Object y) => default;
    public override bool Equals(object o) => default;
    public override int GetHashCode() => default;
}

public class Component : Object {
    public Transform transform => default;
    public GameObject gameObject => default;
    public string tag { get; set; }
    public Rigidbody rigidbody => default;
    public Collider collider => default;
    public Renderer renderer => default;
    public AudioSource audio => default;
    public Animation animation => default;
    public Camera camera => default;
    public ParticleSystem particleSystem => default;
    public GUIText guiText => default;
    public ConstantForce constantForce => default;
    public T GetComponent<T>() where T : Component => default;
    public T GetComponentInChildren<T>() where T : Component => default;
    public T[] GetComponentsInChildren<T>() where T : Component => default;
    public bool CompareTag(string tag) => default;
}

public class Behaviour : Component {
    public bool enabled { get; set; }
}

public class YieldInstruction { }
public sealed class Coroutine : YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) { } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForFixedUpdate : YieldInstruction { }
public sealed class AsyncOperation : YieldInstruction {
}

public class MonoBehaviour : Behaviour {
    public Coroutine StartCoroutine(IEnumerator routine) => default;
    public Coroutine StartCoroutine(string methodName) => default;
    public void StopCoroutine(string methodName) { }
    public void StopAllCoroutines() { }
    public static void print(object message) { }
}

public class ScriptableObject : Object {
}

public sealed class GameObject : Object {
    public GameObject() { }
    public GameObject(string name) { }
    public Transform transform => default;
    public Rigidbody rigidbody => default;
    public Renderer renderer => default;
    public Animation animation => default;
    public int layer { get; set; }
    public bool active { get; set; }
    public void SetActiveRecursively(bool state) { }
    public string tag => default;
    public bool CompareTag(string tag) => default;
    public Component AddComponent(Type componentType) => default;
    public Component AddComponent(string className) => default;
    public T AddComponent<T>() where T : Component => default;
    public Component GetComponent(Type type) => default;
    public T GetComponent<T>() where T : Component => default;
    public Component GetComponentInChildren(Type type) => default;
    public T GetComponentInChildren<T>() where T : Component => default;
    public Component[] GetComponents(Type type) => default;
    public T[] GetComponentsInChildren<T>() where T : Component => default;
    public void SendMessage(string methodName, SendMessageOptions options) { }
    public void BroadcastMessage(string methodName, SendMessageOptions options) { }
    public static GameObject Find(string name) => default;
}

public class Transform : Component, IEnumerable {
    public Vector3 position { get; set; }
    public Vector3 localPosition { get; set; }
    public Quaternion rotation { get; set; }
    public Quaternion localRotation { get; set; }
    public Vector3 localEulerAngles { get; set; }
    public Vector3 forward => default;
    public Vector3 right => default;
    public Vector3 up => default;
    public Transform parent { get; set; }
    public void Translate(Vector3 translation) { }
    public void Translate(Vector3 translation, Space relativeTo) { }
    public void Translate(float x, float y, float z) { }
    public void Rotate(Vector3 eulerAngles) { }
    public void Rotate(float xAngle, float yAngle, float zAngle) { }
    public void LookAt(Transform target) { }
    public void LookAt(Vector3 worldPosition) { }
    public Vector3 TransformPoint(Vector3 position) => default;
    public Vector3 InverseTransformPoint(Vector3 position) => default;
    public Transform Find(string name) => default;
    public IEnumerator GetEnumerator() => default;
}


}
