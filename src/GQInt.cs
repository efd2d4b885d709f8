/// <summary>
/// Stores an integer per device generation and chooses it on each read from
/// GraphicsQualityManager.DeviceGeneration, with anything other than Old or Current giving next.
/// The one-argument constructor sets all three to the same value.
/// </summary>
[System.Serializable]
public class GQInt
{
    public int old;
    public int current;
    public int next;

    public GQInt(int i)
    {
        old = current = next = i;
    }

    public int Value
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
