using UnityEngine;

/// <summary>
/// Shows frames per second averaged over half-second intervals in a GUIText.
/// </summary>
public class FPSCounter : MonoBehaviour
{
	private const float updateInterval = 0.5f;
	private float    accum = 0f;
	private int      frames = 0;
	private float    timeleft;
	
	void Start()
	{ 
		if (!guiText)
		{
			Debug.Log("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}

		timeleft = updateInterval;  
	}
	
	void Update()
	{
		// A frame at a time scale of zero takes no time and has no rate.
		if (Time.deltaTime == 0f)
			return;
		
		timeleft -= Time.deltaTime;
		// Each frame adds its instantaneous rate scaled by timeScale, so the reading drops in slow
		// motion.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0f)
		{
			// display two fractional digits (f2 format)
			guiText.text = "" + (accum/frames).ToString("f2");
			// Resetting to the full interval drops any overshoot, so intervals run slightly longer
			// than 0.5 s.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

}
