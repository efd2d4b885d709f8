// Stand-in for Unity's physic materials, constant forces and joints.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public enum PhysicMaterialCombine { Multiply = 1 }
public class PhysicMaterial : Object {
    public float dynamicFriction { get; set; }
    public float staticFriction { get; set; }
    public PhysicMaterialCombine frictionCombine { get; set; }
}

/// <summary>
/// Only stored: Unity applies these forces to the rigidbody on each physics step, but here nothing
/// pushes the body.
/// </summary>
public sealed class ConstantForce : Behaviour {
    public Vector3 force { get; set; }
    public Vector3 relativeForce { get; set; }
    public Vector3 relativeTorque { get; set; }
}

/// <summary>
/// Holds nothing together, unlike Unity. The connected body only keeps two joined bodies from
/// colliding.
/// </summary>
public class Joint : Component {
    public Rigidbody connectedBody { get; set; }
    public Vector3 anchor { get; set; }
}
public sealed class FixedJoint : Joint { }
public enum ConfigurableJointMotion { Locked = 0, Limited = 1, Free = 2 }
[Flags] public enum JointDriveMode { Position = 1 }
public enum JointProjectionMode { PositionOnly = 2 }
public struct SoftJointLimit { public float limit { get; set; } public float spring { get; set; } public float damper { get; set; } }
public struct JointDrive { public JointDriveMode mode { get; set; } public float positionSpring { get; set; } public float positionDamper { get; set; } public float maximumForce { get; set; } }
public sealed class ConfigurableJoint : Joint {
    public ConfigurableJointMotion xMotion { get; set; }
    public ConfigurableJointMotion yMotion { get; set; }
    public ConfigurableJointMotion zMotion { get; set; }
    public ConfigurableJointMotion angularXMotion { get; set; }
    public ConfigurableJointMotion angularYMotion { get; set; }
    public ConfigurableJointMotion angularZMotion { get; set; }
    public SoftJointLimit linearLimit { get; set; }
    public JointDrive yDrive { get; set; }
    public JointProjectionMode projectionMode { get; set; }
    public float projectionDistance { get; set; }
}

}
