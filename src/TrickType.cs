/*
 * Trick kinds with explicit values, with None at 0 and three landing grades at 4-6.
 */
using UnityEngine;

public enum TrickType {

    None = 0,
    WheelyBack = 1,
    WheelyFront = 2,
    Air = 3,
    WeakLanding = 4,
    GoodLanding = 5,
    BestLanding = 6,
    FrontFlip = 7,
    BackFlip = 8
}
