/*
 * Device generation tiers for graphics quality: Unknown at 0, then Old, Current and Next.
 */
using UnityEngine;

public enum GraphicsQualityDeviceGeneration {

	Unknown,
	
	Old,
	Current,
	Next

}
