/*
 * Stores one GameObject per device generation and returns the one for
 * GraphicsQualityManager.DeviceGeneration on every read. Any generation other than Old or Current
 * yields next.
 */
using UnityEngine;

[System.Serializable]
public class GQGameObject
{
    public GameObject old;
    public GameObject current;
    public GameObject next;

    public GameObject Value
    {
        get
        {
            GraphicsQualityDeviceGeneration gen = GraphicsQualityManager.DeviceGeneration;

            if (gen == GraphicsQualityDeviceGeneration.Old)
                return old;
            else if (gen == GraphicsQualityDeviceGeneration.Current)
                return current;

            return next;
        }
    }
}
