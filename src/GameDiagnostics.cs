using UnityEngine;

/// <summary>
/// FPS readout plus optional graphics hardware info, shown in the required GUIText.
/// </summary>
[RequireComponent(typeof(GUIText))]
public class GameDiagnostics : MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	private float accum = 0f;
	private int frames = 0;
	private float timeleft;
	
	public bool systemInfo = false;
	public bool platformInfo = false;
	
	private float LevelPos;
	
	void Start()
	{
		timeleft = updateInterval;
		LevelPos = 0f;
	}
	
	private string GetSystemInfo()
	{
		return "\nGraphics Memory Size: " + SystemInfo.graphicsMemorySize + 
			"\nGrapgics Device Name: " + SystemInfo.graphicsDeviceName + 
			"\nGrapgics Device Vendor: " + SystemInfo.graphicsDeviceVendor + 
			"\nGraphics Device Version: " + SystemInfo.graphicsDeviceVersion + 
			"\nSupports Shadows: " + SystemInfo.supportsShadows + 
			"\nSupports Render Textures: " + SystemInfo.supportsRenderTextures +
			"\nSupports Image Effects: " + SystemInfo.supportsImageEffects;
	}
	
	// This assumes the frame rate remains constant within a certain time interval
	void Update()
	{
		// A frame at a time scale of zero takes no time and has no rate.
		if (Time.deltaTime == 0f)
			return;
		
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Grows at 0.1 per second of frame time, so after 30 s it reads 3.00.
		LevelPos = LevelPos + 0.1f*Time.deltaTime;
			
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			guiText.text = "FPC: " + (accum/frames).ToString("f2") + " +LevelPos: "+ LevelPos.ToString("f2");
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;	
			
			if (systemInfo)
			{
				// Appended only when an interval ends, so the hardware info refreshes at the same
				// rate as the FPS text.
				guiText.text += GetSystemInfo();
			}
		}
	}
}
