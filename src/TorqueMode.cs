/*
 * Two torque directions with implicit values: RIGHT 0, LEFT 1.
 */
using UnityEngine;

public enum TorqueMode {

    RIGHT, LEFT

}
