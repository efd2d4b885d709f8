/*
 * Power-up kinds from NONE at 0; TOTAL at 5 equals the number of members before it.
 */
using UnityEngine;

public enum PowerUp {

    NONE = 0,
    NITRO = 1,
    JUMP = 2,
    FLY = 3,
    JETPACK = 4,
    TOTAL = 5

}
