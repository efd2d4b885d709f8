/*
 * Internal contract to set the pause state through a bool and to query whether the object is
 * paused.
 */
using UnityEngine;

internal interface IPause {

    void Pause(bool pause);
    bool IsPaused { get; }

}
