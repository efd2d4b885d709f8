// Stand-in for Unity's particle systems: settings and play state only, no particles.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= particles =======================
public sealed class ParticleSystem : Component {
    public float playbackSpeed { get; set; } = 1f;
    public float emissionRate { get; set; } = 10f;
    public bool enableEmission { get; set; } = true;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    public void Emit(int count) { }
}


}
