using UnityEngine;

/// <summary>
/// Hidden switch for the developer tools on the info screen. While enabled, tapping the four
/// screen corners in turn (top-left, top-right, bottom-right, bottom-left) turns on the main
/// menu's devMode, which shows the DevScreen button. A corner is the outer 15% of the screen's
/// width and height. Any other tap starts the sequence again, a tap on top-left as its first step.
/// It listens to touches only while enabled, at Highest priority so that it sees taps on buttons
/// too, and it never claims a touch, so the screen works as usual.
/// </summary>
public class DevUtilsStarter : ITouchListener
{
	private const float CORNER_SIZE = 0.15f;
	private const int CORNERS_COUNT = 4;

	// Index of the next corner to tap: 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left.
	private int step = 0;

	public void Enable(bool enable)
	{
		step = 0;
		if (enable)
		{
			GameManager.InputManager.Register(this);
		}
		else
		{
			GameManager.InputManager.Remove(this);
		}
	}

	public bool BeginTouch(MyTouch touch)
	{
		int corner = GetCorner(touch.position);
		if (corner == step)
		{
			step++;
		}
		else
		{
			step = (corner == 0) ? 1 : 0;
		}

		if (step == CORNERS_COUNT)
		{
			step = 0;
			GUIMainMenu mainMenu = (GUIMainMenu)Object.FindObjectOfType(typeof(GUIMainMenu));
			mainMenu.devMode = true;
		}

		return false;
	}

	public void ContinueTouch(MyTouch touch)
	{
	}

	public void EndTouch(MyTouch touch)
	{
	}

	public ListenerPriority Priority
	{
		get { return ListenerPriority.Highest; }
	}

	/// <summary>
	/// The corner index of a GUI position (top-left origin), or -1 outside the corners.
	/// </summary>
	private int GetCorner(Vector2 position)
	{
		bool left = position.x < Screen.width * CORNER_SIZE;
		bool right = position.x > Screen.width * (1.0f - CORNER_SIZE);
		bool top = position.y < Screen.height * CORNER_SIZE;
		bool bottom = position.y > Screen.height * (1.0f - CORNER_SIZE);

		if (top && left)
		{
			return 0;
		}
		if (top && right)
		{
			return 1;
		}
		if (bottom && right)
		{
			return 2;
		}
		if (bottom && left)
		{
			return 3;
		}
		return -1;
	}
}
