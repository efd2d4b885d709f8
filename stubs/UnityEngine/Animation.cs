// Stand-in for Unity's legacy animation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= animation =======================
public enum WrapMode { Once = 1, Loop = 2 }

public sealed class AnimationClip : Object {
    public AnimationClip() { }
    public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
    public void ClearCurves() { }
}
public sealed class AnimationState {
    public bool enabled { get; set; }
    public string name => default;
}
public sealed class Animation : Behaviour, IEnumerable {
    public WrapMode wrapMode { get; set; }
    public bool isPlaying => default;
    public AnimationState this[string name] => default;
    public bool Play() => default;
    public bool Play(string animation) => default;
    public AnimationState PlayQueued(string animation) => default;
    public bool IsPlaying(string name) => default;
    public void AddClip(AnimationClip clip, string newName) { }
    public IEnumerator GetEnumerator() => default;
}

}
