/*
 * Contract for components that turn the use of sounds on or off.
 */
using UnityEngine;

public interface ICustomSound {

    void UpdateUseSounds(bool use);

}
