/*
 * Decides the device generation once and caches it in a static field. A non-zero FORCE_QUALITY
 * value in PlayerPrefs is cast to the enum; otherwise Next is chosen. The cached value is returned
 * first, so changing the preference later in the same run has no effect.
 */
using UnityEngine;

public class GraphicsQualityManager
{
    public const string FORCE_QUALITY_KEY = "FORCE_QUALITY";

    private static GraphicsQualityDeviceGeneration deviceGeneration = GraphicsQualityDeviceGeneration.Unknown;

    public static GraphicsQualityDeviceGeneration DeviceGeneration
    {
        get
        {
            if (deviceGeneration != GraphicsQualityDeviceGeneration.Unknown)
                return deviceGeneration;

            // PlayerPrefs.GetInt returns 0 for a missing key, so an unset preference falls through
            // to the default.
            int i = PlayerPrefs.GetInt(FORCE_QUALITY_KEY);

            if (i!=0)
            {
                deviceGeneration = (GraphicsQualityDeviceGeneration)i;
                return deviceGeneration;
            }

            deviceGeneration = GraphicsQualityDeviceGeneration.Next;

            return deviceGeneration;
        }
    }

    /// <summary>
    /// Returns 0.1 for Old, 0.5 for Current and 1 for every other generation.
    /// </summary>
    public static float SpawnParticlesRatio
    {
        get
        {
            GraphicsQualityDeviceGeneration gen = DeviceGeneration;

            if (gen == GraphicsQualityDeviceGeneration.Old)
                return 0.1f;
            else if (gen == GraphicsQualityDeviceGeneration.Current)
                return 0.5f;

            return 1f;
        }
    }

}
