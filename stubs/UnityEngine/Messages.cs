// Stand-in for Unity's message dispatch: script methods found by name (private ones too), cached per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

internal static class Messages {
    static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
    static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

    // The most derived instance method with that name taking no argument, or one argument of argType.
    internal static MethodInfo Find(Type type, string name, Type argType) {
        if (methods.TryGetValue((type, name, argType), out MethodInfo found)) return found;
        for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                if (m.Name != name) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (argType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
                if (ps.Length == 0) found = m;
            }
        }
        methods[(type, name, argType)] = found;
        return found;
    }

    internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name, null) != null;

    // Calls the message if the script has it; an exception is logged, as Unity does, and the run goes on.
    internal static object Call(MonoBehaviour mb, string name, object arg = null) {
        MethodInfo m = Find(mb.GetType(), name, arg?.GetType());
        if (m == null) return null;
        try {
            return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
        } catch (TargetInvocationException e) {
            Engine.LogException(e.InnerException);
            return null;
        }
    }

    internal static void Send(MonoBehaviour mb, string name, object arg = null) {
        Call(mb, name, arg);
    }

    // Script class names for AddComponent(string), looked up in the loaded assemblies.
    internal static Type FindType(string className) {
        if (types.TryGetValue(className, out Type found)) return found;
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
            Type[] all;
            try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
            foreach (Type t in all) {
                if (t != null && (t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t)) {
                    found = t;
                    break;
                }
            }
            if (found != null) break;
        }
        types[className] = found;
        return found;
    }
}

}
