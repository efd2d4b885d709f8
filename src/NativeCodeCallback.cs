/*
 * Callback delegate that receives a single string named data.
 */
using UnityEngine;

public delegate void NativeCodeCallback(string data);
