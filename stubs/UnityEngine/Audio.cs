// Stand-in for Unity's audio sources: playing a clip prints one log line.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class AudioClip : Object {
    public float length { get; set; } = 1f;
}

public sealed class AudioSource : Behaviour {
    bool playing;
    float start;
    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public float pitch { get; set; } = 1f;
    public bool loop { get; set; }
    public bool mute { get; set; }
    // Until Stop, or until a clip that does not loop has run its length.
    public bool isPlaying => playing && (loop || Time.time - start < clip.length);
    // Without a clip nothing plays. A muted source plays but is not heard, so it prints nothing.
    public void Play() {
        if (clip == null)
            return;
        playing = true;
        start = Time.time;
        if (!mute)
            Debug.Log("[audio] play " + clip.name + (loop ? " loop" : ""));
    }
    public void Stop() { playing = false; }
}


}
