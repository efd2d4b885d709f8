/*
 * Static holder of one global, mutable MultiState value, which starts as LAN because that member
 * is 0.
 */
using UnityEngine;

public static class Info {

    public static MultiState type;

}
