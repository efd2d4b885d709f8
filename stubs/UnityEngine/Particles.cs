// Stand-in for Unity's particle systems.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// ======================= particles =======================
public sealed class ParticleSystem : Component {
    public float playbackSpeed { get; set; }
    public float emissionRate { get; set; }
    public bool enableEmission { get; set; }
    public void Play() { }
    public void Stop() { }
    public void Emit(int count) { }
}


}
