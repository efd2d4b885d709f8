// Stand-in for Unity's audio sources.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class AudioClip : Object {
    public float length { get; set; }
}

public sealed class AudioSource : Behaviour {
    public AudioClip clip { get; set; }
    public float volume { get; set; }
    public float pitch { get; set; }
    public bool loop { get; set; }
    public bool mute { get; set; }
    public bool isPlaying => default;
    public void Play() { }
    public void Stop() { }
}


}
