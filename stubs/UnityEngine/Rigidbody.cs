// Stand-in for Unity's rigidbodies and forces.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= physics =======================
public enum ForceMode { Acceleration = 5 }
[Flags] public enum RigidbodyConstraints { FreezePositionX = 2, FreezeRotationY = 32, FreezeRotationZ = 64 }

// No simulation: a body keeps the velocities and settings it is given. A force or torque changes its velocity as
// over one fixed step (the inertia taken as the mass); its position never moves.
public sealed class Rigidbody : Component {
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public float drag { get; set; }
    public float mass { get; set; } = 1f;
    public bool useGravity { get; set; } = true;
    public bool isKinematic { get; set; }
    public RigidbodyConstraints constraints { get; set; }
    public Vector3 centerOfMass { get; set; }
    // The body's world position is its transform's.
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public float maxAngularVelocity { get; set; } = 7f;
    public void SetMaxAngularVelocity(float a) { maxAngularVelocity = a; }
    public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * (Time.fixedDeltaTime / mass); }
    public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
    public void AddTorque(Vector3 torque) { AddTorque(torque / mass, ForceMode.Acceleration); }
    public void AddTorque(Vector3 torque, ForceMode mode) {
        if (isKinematic) return;
        Vector3 spin = angularVelocity + torque * Time.fixedDeltaTime;
        angularVelocity = spin.magnitude > maxAngularVelocity ? spin.normalized * maxAngularVelocity : spin;
    }
}


}
