// Stand-in for Unity's Instantiate: clones a hierarchy the way Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

// Each component of the copy is a fresh instance of its type (field initializers run). Scripts then get
// the fields Unity serializes from the original (public ones of serializable types); engine components
// (types of this assembly) get their whole state. References into the cloned hierarchy point at the copies.
internal sealed class Cloner {
    const int MaxDepth = 7;
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Assembly engine = typeof(Object).Assembly;

    readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
    readonly Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

    internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation) {
        GameObject root = original as GameObject ?? (original as Component)?.gameObject;
        if (root == null) {
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }
        Cloner cloner = new Cloner();
        GameObject clone = null;
        Scene.Build(() => {
            clone = cloner.CopyObjects(root, null);
            clone.name = root.name + "(Clone)";
            clone.transform.position = place ? position : root.transform.position;
            clone.transform.rotation = place ? rotation : root.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in cloner.map)
                if (pair.Key is Component c) cloner.CopyState(c, (Component)pair.Value);
        });
        return cloner.map[original];
    }

    GameObject CopyObjects(GameObject original, Transform parent) {
        GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
        copy.active = original.active;
        map[original] = copy;
        map[original.transform] = copy.transform;
        if (parent != null) copy.transform.parent = parent;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        foreach (Component c in original.components)
            if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
        foreach (Transform child in original.transform) CopyObjects(child.gameObject, copy.transform);
        return copy;
    }

    void CopyState(Component from, Component to) {
        if (from is Transform) return;
        for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
            if (t == typeof(MonoBehaviour)) continue;
            foreach (FieldInfo f in t.GetFields(Fields)) {
                if (f.IsLiteral) continue;
                // Script fields are copied only when Serialized passes them, and it takes public
                // fields alone, so a private field marked [SerializeField] stays at its
                // initializer here, unlike Unity, which copies it to the clone.
                if (t.Assembly == engine) f.SetValue(to, CopyAny(f.GetValue(from)));
                else if (Serialized(f)) f.SetValue(to, CopySerialized(f.GetValue(from), f.FieldType, 0));
            }
        }
    }

    Object Remap(Object o) => o != null && map.TryGetValue(o, out Object copy) ? copy : o;

    // ---- script fields: Unity's serialization rules ----

    static bool Serialized(FieldInfo f) => f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType, true);

    static bool Serializable(Type t, bool allowCollection) {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
        if (typeof(Object).IsAssignableFrom(t)) return true;
        if (t.Assembly == engine) return !t.IsAbstract && !t.IsInterface;
        if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && Serializable(t.GetGenericArguments()[0], false);
        return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
    }

    object CopySerialized(object value, Type type, int depth) {
        if (type.IsPrimitive || type.IsEnum) return value;
        if (type == typeof(string)) return value ?? "";
        if (typeof(Object).IsAssignableFrom(type)) return Remap((Object)value);
        if (type.Assembly == engine) return CopyAny(value);
        if (type.IsArray) {
            Type e = type.GetElementType();
            Array from = (Array)value ?? Array.CreateInstance(e, 0);
            Array to = Array.CreateInstance(e, from.Length);
            for (int i = 0; i < from.Length; i++) to.SetValue(CopySerialized(from.GetValue(i), e, depth), i);
            return to;
        }
        if (type.IsGenericType) {
            Type e = type.GetGenericArguments()[0];
            IList to = (IList)Activator.CreateInstance(type);
            if (value != null) foreach (object item in (IList)value) to.Add(CopySerialized(item, e, depth));
            return to;
        }
        // A [Serializable] class: never null after serialization, and only so deep.
        if (depth >= MaxDepth) return null;
        object copy = Activator.CreateInstance(type);
        if (value == null) return copy;
        for (Type t = type; t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Fields))
                if (Serialized(f)) f.SetValue(copy, CopySerialized(f.GetValue(value), f.FieldType, depth + 1));
        return copy;
    }

    // ---- engine components: the whole state ----

    object CopyAny(object value) {
        if (value == null || value is string || value is Delegate || value is Type) return value;
        if (value is Object o) return Remap(o);
        Type t = value.GetType();
        if (t.IsValueType) return value;
        if (copies.TryGetValue(value, out object done)) return done;
        if (value is Array from) {
            Array to = (Array)from.Clone();
            copies[value] = to;
            for (int i = 0; i < to.Length; i++) to.SetValue(CopyAny(from.GetValue(i)), i);
            return to;
        }
        if (value is IList list && t.IsGenericType) {
            IList to = (IList)Activator.CreateInstance(t);
            copies[value] = to;
            foreach (object item in list) to.Add(CopyAny(item));
            return to;
        }
        if (value is IDictionary dict && t.IsGenericType) {
            IDictionary to = (IDictionary)Activator.CreateInstance(t);
            copies[value] = to;
            foreach (DictionaryEntry e in dict) to.Add(CopyAny(e.Key), CopyAny(e.Value));
            return to;
        }
        // Other collections are copied field by field; other outside objects are shared.
        if (t.Assembly != engine && t.Namespace != "System.Collections.Generic") return value;
        object copy = ShallowClone(value);
        copies[value] = copy;
        for (Type bt = t; bt != typeof(object); bt = bt.BaseType)
            foreach (FieldInfo f in bt.GetFields(Fields)) f.SetValue(copy, CopyAny(f.GetValue(value)));
        return copy;
    }

    static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    static object ShallowClone(object value) => memberwiseClone.Invoke(value, null);
}

}
