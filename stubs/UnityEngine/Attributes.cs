// Stand-in for Unity's script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= attributes =======================
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute {
    /// <summary>
    /// The required type is discarded in this stub; Unity's attribute keeps it.
    /// </summary>
    public RequireComponent(Type requiredComponent) { }
}
public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
public sealed class ExecuteInEditMode : Attribute { }

}
