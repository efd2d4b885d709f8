// Stand-in for Unity's legacy animation: clips play for their length on the game clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= animation =======================
public enum WrapMode { Once = 1, Loop = 2 }

public sealed class AnimationClip : Object {
    readonly List<AnimationCurve> curves = new List<AnimationCurve>();
    float setLength = 1f;
    // A clip built from curves lasts until its last key, as in Unity; otherwise the length set
    // by the level setup (1 s by default).
    public float length {
        get {
            if (curves.Count == 0)
                return setLength;
            float last = 0f;
            foreach (AnimationCurve curve in curves)
                foreach (Keyframe key in curve.keys)
                    last = Mathf.Max(last, key.time);
            return last;
        }
        set { setLength = value; }
    }
    public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { curves.Add(curve); }
    public void ClearCurves() { curves.Clear(); }
}

public sealed class AnimationState {
    readonly Animation owner;
    internal readonly AnimationClip clip;
    internal bool playing;
    internal float start;
    float pausedAt;
    internal AnimationState(Animation owner, string name, AnimationClip clip) {
        this.owner = owner;
        this.name = name;
        this.clip = clip;
    }
    // Turning a state off holds its time; turning it on again goes on from there.
    public bool enabled {
        get { owner.Advance(); return playing; }
        set {
            owner.Advance();
            if (value == playing)
                return;
            if (value)
                start = Time.time - pausedAt;
            else
                pausedAt = Time.time - start;
            playing = value;
        }
    }
    public string name { get; }
    internal void Begin(float at) {
        playing = true;
        start = at;
        pausedAt = 0f;
    }
    internal void End() {
        playing = false;
        pausedAt = 0f;
    }
}

public sealed class Animation : Behaviour, IEnumerable {
    readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
    readonly Queue<AnimationState> queued = new Queue<AnimationState>();
    public WrapMode wrapMode { get; set; }
    // The default clip, played by Play().
    public AnimationClip clip { get; set; }
    public bool isPlaying {
        get {
            Advance();
            foreach (AnimationState state in states.Values)
                if (state.playing)
                    return true;
            return false;
        }
    }
    public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;
    public bool Play() {
        if (clip == null)
            return false;
        foreach (AnimationState state in states.Values)
            if (state.clip == clip)
                return Play(state.name);
        AddClip(clip, clip.name);
        return Play(clip.name);
    }
    // Stops the others; a clip that is already playing goes on without rewinding.
    public bool Play(string animation) {
        if (!states.TryGetValue(animation, out AnimationState state))
            return false;
        Advance();
        queued.Clear();
        foreach (AnimationState other in states.Values)
            if (other != state)
                other.End();
        if (!state.playing)
            state.Begin(Time.time);
        return true;
    }
    // Starts when the playing clips have finished, or at once if none is playing.
    public AnimationState PlayQueued(string animation) {
        if (!states.TryGetValue(animation, out AnimationState state))
            return null;
        if (isPlaying)
            queued.Enqueue(state);
        else
            state.Begin(Time.time);
        return state;
    }
    public bool IsPlaying(string name) => this[name] != null && this[name].enabled;
    public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(this, newName, clip); }
    public IEnumerator GetEnumerator() {
        Advance();
        return new List<AnimationState>(states.Values).GetEnumerator();
    }

    // Ends the clips whose time is up (unless looping) and starts the next queued one where
    // the last ended.
    internal void Advance() {
        float now = Time.time;
        while (true) {
            bool ended = false, anyPlaying = false;
            float end = now;
            foreach (AnimationState state in states.Values) {
                if (!state.playing)
                    continue;
                if (wrapMode != WrapMode.Loop && now - state.start >= state.clip.length) {
                    end = state.start + state.clip.length;
                    state.End();
                    ended = true;
                } else {
                    anyPlaying = true;
                }
            }
            if (!ended || anyPlaying || queued.Count == 0)
                return;
            queued.Dequeue().Begin(end);
        }
    }
}

}
