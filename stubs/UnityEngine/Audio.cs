// Stand-in for Unity's audio sources.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class AudioSource : Behaviour {
    public bool isPlaying => default;
    public void Play() { }
    public void Stop() { }
}


}
