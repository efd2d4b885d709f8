/*
 * At Awake, removes the whole GameObject when its flag for the current device generation is off.
 * Otherwise it removes only this component, so the check runs once and leaves nothing behind.
 */
using UnityEngine;

public class GraphicsQualitySetup : MonoBehaviour 
{
    public bool old = true;
    public bool current = true;
    public bool next = true;

	void Awake()
    {
        GraphicsQualityDeviceGeneration generation = GraphicsQualityManager.DeviceGeneration;

        if (generation == GraphicsQualityDeviceGeneration.Old && !old)
            Destroy(gameObject);
        else if (generation == GraphicsQualityDeviceGeneration.Current && !current)
            Destroy(gameObject);
        else if (generation == GraphicsQualityDeviceGeneration.Next && !next)
            Destroy(gameObject);
        else
            Destroy(this);

    }
}
