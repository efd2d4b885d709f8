// Stand-in for Unity's legacy networking, never connected: every call does nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
public struct NetworkPlayer {
}
public struct NetworkMessageInfo {
}
public sealed class BitStream {
    public bool isReading => false;
    public bool isWriting => false;
    public void Serialize(ref Quaternion value) { }
    public void Serialize(ref Vector3 value) { }
}
public sealed class Network {
    /// <summary>
    /// Always returns null, where Unity returns the new networked object.
    /// </summary>
    public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) => null;
    public static void RemoveRPCs(NetworkPlayer playerToRemove, int group) { }
    public static void DestroyPlayerObjects(NetworkPlayer playerID) { }
}

}
