using UnityEngine;

/// <summary>
/// A touch in GUI coordinates (top-left origin), made by InputManager from a finger or the mouse.
/// A class, so a listener that changes it changes it for the listeners after it.
/// </summary>
public class MyTouch
{
	public int id;
	public Vector2 position;
	public Vector2 deltaPosition;
	public TouchPhase phase;

	public MyTouch(Touch touch)
	{
		id = touch.fingerId;
		position = Helpers.ReverseY(touch.position);
		deltaPosition = touch.deltaPosition;
		// The delta is flipped with the position, so a finger moving down gives a positive y.
		deltaPosition.y = -deltaPosition.y;
		phase = touch.phase;
	}

	/// <summary>
	/// A mouse press; it starts as Began because InputManager first offers it to BeginTouch.
	/// </summary>
	public MyTouch(Vector3 mousePosition, int id)
		: this(mousePosition, id, TouchPhase.Began)
	{
	}

	public MyTouch(Vector3 mousePosition, int id, TouchPhase phase)
	{
		this.id = id;
		position = Helpers.ReverseY(mousePosition);
		deltaPosition = Vector2.zero;
		this.phase = phase;
	}

	/// <summary>
	/// True while the finger is down: Began, Moved or Stationary.
	/// </summary>
	public bool IsOn
	{
		get { return phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary; }
	}

	/// <summary>
	/// A copy whose phase can be changed without touching the shared touch.
	/// </summary>
	public MyTouch Clone()
	{
		return (MyTouch)MemberwiseClone();
	}
}
