/*
 * Drags the object in the y–z plane, with x forced to 0, using the mouse or a single touch that
 * starts on it. Screen pixels are scaled into world units.
 */
using UnityEngine;

public class Grabber : MonoBehaviour 
{
	private float distance;
	private Transform tran;
	private bool grabbed;
	private Vector2 startTouch;
	private Vector3 startPos, startMouse;
	private int screenX;

	void Start () 
	{
		tran = this.transform; 
		screenX = Screen.width;
		// World units per screen pixel, taken as twice the camera's x over the screen width; for a
		// camera at x 50 on an 800-pixel screen, this gives 0.125.
		distance = ((Camera.mainCamera.transform.position.x * 2)/screenX);

	}

	void OnMouseDown () 
	{
		startPos = tran.position;
		startMouse = Input.mousePosition;
	}

	void OnMouseDrag () 
	{
		Vector3 currentPoint = Input.mousePosition;

		// Screen y drives world y and screen x drives world z; each offset is truncated to whole
		// units, so a drag worth less than one unit does not move the object.
		tran.position = new Vector3
			(0, startPos.y + (int)((currentPoint.y - startMouse.y) * distance), 
			startPos.z + (int)((currentPoint.x - startMouse.x) * distance));

	}

	void Update () 
	{
		if (Input.touchCount == 1)//mobilne
		{
			Touch tempTouch = Input.GetTouch (0);

			//klikniecie
			if (grabbed == false && tempTouch.phase == TouchPhase.Began)
			{
				Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(tempTouch.position.x, tempTouch.position.y, 0));
				RaycastHit raycastHit;

				if (Physics.Raycast(ray, out raycastHit) && raycastHit.transform == tran)
				{
					startTouch = tempTouch.position;
					startPos = tran.position;
					grabbed = true;
				}
			}
			else if (grabbed == true && tempTouch.phase == TouchPhase.Moved)
			{
				tran.position = new Vector3
					(0, startPos.y + (int)((tempTouch.position.y - startTouch.y) * distance), 
					startPos.z + (int)((tempTouch.position.x - startTouch.x) * distance));
			}
			else if (grabbed == true && tempTouch.phase == TouchPhase.Ended)
			{
				grabbed = false;
			}
		}
		else
		{
			// Any touch count other than one drops the grab, so adding a second finger ends the
			// drag.
			grabbed = false;
		}
	}
}
