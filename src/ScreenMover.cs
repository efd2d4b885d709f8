/*
 * Pans and zooms the main camera. Dragging this object with the mouse or one finger moves the
 * camera in y and z against the drag. A two-finger pinch moves it along x within minCamDist and
 * maxCamDist.
 */
using UnityEngine;

public class ScreenMover : MonoBehaviour 
{
	private float distance;
	private Transform cam;
	private Vector3 lastCamPos, lastMousePos;

	private Vector2 startTouch;
	private Vector3 startPos, startMouse;

	private float lastTouchDist;
	
	public int minCamDist = 20;
	public int maxCamDist = 200;

	private Transform tran;
	
	private bool grabbed;
	private bool resize;

	private int screenX;
	
	void Start () 
	{
		tran = this.transform; 
		this.cam = Camera.mainCamera.transform;
		screenX = Screen.width;

		// Computed once: a camera at x 100 on a 1000-pixel screen gives 0.2 world units per pixel.
		this.distance = ((cam.position.x * 2) / screenX);
	}
	
	void OnMouseDown () 
	{
		this.lastCamPos = cam.position;
		this.lastMousePos = Input.mousePosition;
	}

	void OnMouseDrag () 
	{
		Vector3 currentPoint = Input.mousePosition;
		
		// Start minus current moves the camera against the drag, measured from the press and
		// truncated to whole units.
		cam.position = new Vector3
			(lastCamPos.x, lastCamPos.y + (int)((this.lastMousePos.y - currentPoint.y) * distance), 
			 lastCamPos.z + (int)((this.lastMousePos.x - currentPoint.x) * distance));
		
	}
	
	void Update () 
	{
		switch (Input.touchCount) 
		{
			case 1://obsluga przesuwania
			{
				Touch tempTouch = Input.GetTouch (0);
				
				//klikniecie
				if (grabbed == false && tempTouch.phase == TouchPhase.Began)
				{
					Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(tempTouch.position.x, tempTouch.position.y, 0));
					RaycastHit raycastHit;

					if (Physics.Raycast(ray, out raycastHit) && raycastHit.transform == tran)
					{
						this.startTouch = tempTouch.position;
						this.lastCamPos = cam.position;
						grabbed = true;
					}
				}
				else if (grabbed == true && tempTouch.phase == TouchPhase.Moved)//przesuwanie
				{
					cam.position = new Vector3
						(this.lastCamPos.x, this.lastCamPos.y + (int)((this.startTouch.y - tempTouch.position.y) * distance), 
						 this.lastCamPos.z + (int)((this.startTouch.x - tempTouch.position.x) * distance));
				}
				else if (grabbed == true && tempTouch.phase == TouchPhase.Ended)//puszczenie
				{
					grabbed = false;
				}
			}
			break;
			case 2://zoom
			{
				// A second finger cancels any pan, so the two gestures never mix.
				this.grabbed = false;//skoro sa dwa palce to nie przesuwaj

				Touch fTouch = Input.GetTouch (0);  
				Touch sTouch = Input.GetTouch (1);
				
				// Pinch tracking starts when the second finger lands, storing the finger distance
				// as the baseline.
				if(resize == false && sTouch.phase == TouchPhase.Began)
				{
					resize = true;
					lastTouchDist = Vector2.Distance(fTouch.position, sTouch.position);
				}
				else if(resize == true)
				{
					if(fTouch.phase == TouchPhase.Moved || sTouch.phase == TouchPhase.Moved)
					{
						float touchDeltaPosition = Vector2.Distance(fTouch.position, sTouch.position);
						// Fingers going from 300 to 280 pixels apart give +20, which moves the
						// camera 20 units further along x.
						float touchDist = lastTouchDist - touchDeltaPosition;
						lastTouchDist = touchDeltaPosition;

						// The limit is checked on the current x, so one step can end past it; for
						// example, x 195 plus 20 gives 215.
						if((touchDist < 0 && cam.position.x > this.minCamDist) || (touchDist > 0 && cam.position.x < this.maxCamDist))	
						{
							cam.position = new Vector3(cam.position.x + touchDist, cam.position.y, cam.position.z);							
						}
					}
					else if(fTouch.phase == TouchPhase.Ended || sTouch.phase == TouchPhase.Ended)
					{
						resize = false;
					}
				}
			}
			break;
			default: 
			{
				// With zero fingers, or three or more, both gestures reset.
				this.resize = false;
				this.grabbed = false;
			}
			break;
		}
	}
}
