/*
 * Three ghost kinds with implicit values: Default 0, Race 1, Autopilot 2.
 */
using UnityEngine;

public enum GhostType {

    Default, Race, Autopilot

}
