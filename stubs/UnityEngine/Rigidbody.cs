// Stand-in for Unity's rigidbodies, forces, physic materials and joints.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= physics =======================
public enum ForceMode { Acceleration = 5 }
[Flags] public enum RigidbodyConstraints { FreezePositionX = 2, FreezeRotationY = 32, FreezeRotationZ = 64 }

public sealed class Rigidbody : Component {
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public float drag { get; set; }
    public float mass { get; set; }
    public bool useGravity { get; set; }
    public bool isKinematic { get; set; }
    public RigidbodyConstraints constraints { get; set; }
    public Vector3 centerOfMass { get; set; }
    public Vector3 position { get; set; }
    public float maxAngularVelocity { get; set; }
    public void SetMaxAngularVelocity(float a) { }
    public void AddForce(Vector3 force) { }
    public void AddRelativeForce(Vector3 force) { }
    public void AddTorque(Vector3 torque) { }
    public void AddTorque(Vector3 torque, ForceMode mode) { }
}


}
