// Stand-in for Unity's colliders, collisions and raycasts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Collider : Component {
    public bool enabled { get; set; }
    public bool isTrigger { get; set; }
    public PhysicMaterial material { get; set; }
}
public sealed class SphereCollider : Collider { }
public sealed class CapsuleCollider : Collider { public float radius { get; set; } public float height { get; set; } public int direction { get; set; } }
public class Collision {
    public Rigidbody rigidbody => default;
    public Collider collider => default;
    public Transform transform => default;
    public GameObject gameObject => default;
}

public struct RaycastHit {
    public Collider collider => default;
    public Vector2 textureCoord => default;
    public Transform transform => default;
}

public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return default; }
}


}
