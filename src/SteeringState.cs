/*
 * Steering states whose values run one below their names, so ONE is 0 and THREE is 2.
 */
using UnityEngine;

public enum SteeringState {

    ONE   = 0,
    TWO   = 1,
    THREE = 2

}
