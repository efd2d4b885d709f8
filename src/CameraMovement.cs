/*
 * Drives a map camera rig from touch input: one finger pans the rig, and two fingers twist it
 * about the vertical axis and pinch to move the child camera between camMin and camMax. Released
 * gestures coast on with decaying velocity. Zoom starts a coroutine that makes Update glide the
 * rig toward a button's pose and height, unless a glide is running or has finished. Once the glide
 * finishes, Update ignores all input, and the coroutine can load a level afterwards. The rig
 * transform tran holds pan and twist while cam holds height, and tran is only set in Start.
 */
using UnityEngine;
using System.Collections;

public class CameraMovement : MonoBehaviour, ICameraEffectsOwner
{
	SteeringState state = SteeringState.ONE;
	Transform tran;
	public Transform cam;
	float size;
	Vector2 tPos1;
	Vector2 tPos2;
	float lastAngle;
	Vector3 velo;
	float angVelo;
	public int camMin = 50;
	public int camMax = 150;
	public int border = 4900;
	int zoomHeight;
	float screenScaleX = 1;
	float screenScaleY = 1;
	float xMoveScale = 0.05f;
	float yMoveScale = 0.05f;
	float heightScale = 0.2f;
	float moveSpeed = 0.0018f;
	public float moveDynamic = 0.7f;
	public float rotDynamic = 0.8f;
	bool isZooming;
	bool isZoom;
	Vector3 endPoint;
	Quaternion endRot;
	public float zoomSpeed = 5;
	Vector3[] ang = new Vector3[5];
	public Shader cameraEffectsShader;
	CameraEffectPlane effectsPlane;
    CameraEffects cameraEffects;

	// Use this for initialization
	void Start ()
	{
		// These factors map screen pixels to a 480×320 reference, so a drag pans the same share of
		// the view at any resolution; for example, a screen 960 pixels wide gives 0.5.
		screenScaleX = 480f / Screen.width;
		screenScaleY = 320f / Screen.height;
		tran = transform;
		Application.targetFrameRate = 60;

		if (PlayerPrefs.GetInt ("Tutorial") == 1)
			zoomSpeed /= 2;
	}
	
	void Update ()
	{
		// While gliding, each frame closes a deltaTime*zoomSpeed fraction of the remaining gap, so
		// the approach slows as it nears the goal. It ends only when position, height and rotation
		// are all within 0.5 units or degrees.
		if (isZooming) {
			tran.position = Vector3.Lerp (tran.position, endPoint, Time.deltaTime * zoomSpeed);
			tran.rotation = Quaternion.Lerp (tran.rotation, endRot, Time.deltaTime * zoomSpeed);
			cam.localPosition = Vector3.Lerp (cam.localPosition, Vector3.up * zoomHeight, Time.deltaTime * zoomSpeed);
			if (Vector3.Distance (tran.position, endPoint) < 0.5f
				&& Vector3.Distance (cam.localPosition, Vector3.up * zoomHeight) < 0.5f
				&& Quaternion.Angle (tran.rotation, endRot) < 0.5f) {
				isZooming = false;
				isZoom = true;
			}
			return;
		}

		if (isZoom)
			return;

		int touchCount = Input.touchCount;

		// Three or more fingers set THREE, which blocks two-finger gestures until a single finger
		// begins or moves.
		if (touchCount > 2) 
		{
			state = SteeringState.THREE;
		}
		else if (touchCount == 2) 
		{
			if (state != SteeringState.THREE) 
			{
				Touch[] touch = new Touch [2];
				touch[0] = Input.GetTouch (0);
				touch [1] = Input.GetTouch (1);

				if (touch[1].phase == TouchPhase.Began ||
					touch [0].phase == TouchPhase.Began) 
				{
					state = SteeringState.TWO;
					tPos1 = touch [0].position;
					tPos2 = touch [1].position;
					size = Vector2.Distance (tPos1, tPos2);
					// Vector2.Angle is unsigned (0 to 180), so mirroring it when finger 0 is right
					// of finger 1 gives a full 0 to 360 heading for the finger pair.
					lastAngle = Vector2.Angle (Vector2.up, tPos1 - tPos2);
					if (touch [0].position.x - touch [1].position.x > 0f)
						lastAngle = 360f - lastAngle;

					// Filling the five-slot heading history with the current rotation means a
					// release right after touching measures no spin.
					for (int i = 0; i < 5; i++)
						ang [i] = tran.rotation.eulerAngles;
				}

				if (touch[0].phase == TouchPhase.Moved ||
					touch[1].phase == TouchPhase.Moved)
				{
					float sz = Vector2.Distance (touch [0].position, touch [1].position);
					// When the fingers close, sc is positive; for example, a distance going from
					// 200 to 180 gives sc = 20 * 0.2 = 4.
					float sc = (size - sz) * heightScale;
					size = sz;

					float angle = Vector2.Angle(Vector2.up, touch[0].position - touch[1].position);
					if (touch[0].position.x - touch[1].position.x > 0f)
						angle = 360f - angle;

					// DeltaAngle takes the shortest signed turn, so crossing from 359 to 1 degrees
					// rotates by 2 rather than by a full circle.
					tran.Rotate(0f, Mathf.DeltaAngle(lastAngle, angle), 0f);
					lastAngle = angle;
					for (int i = 0; i < 4; i++)
						ang[i] = ang[i + 1];

					ang[4] = tran.rotation.eulerAngles;

					float cameraHeight = cam.localPosition.y;
					// The step is trimmed so the height lands on camMax; for example, height 148
					// with sc 4 is trimmed to 2. Returning here skips the release check for this
					// frame.
					if (sc > 0f && cameraHeight < camMax) {
						if (cameraHeight + sc > camMax)
							sc -= (cameraHeight + sc - camMax);
						cam.Translate(-Vector3.forward * sc);
						return;
					}
					else if (sc < 0f && cameraHeight > camMin) {
						if (cameraHeight + sc < camMin)
							sc -= (cameraHeight + sc - camMin);
						cam.Translate(-Vector3.forward * sc);
						return;
					}
				}

				if (touch [0].phase == TouchPhase.Ended ||
					touch [1].phase == TouchPhase.Ended) 
				{
					for (int i = 0; i < 4; i++)
						ang[i] = ang[i + 1];

					ang[4] = tran.rotation.eulerAngles;

					// Spin speed is the heading change across the five history slots, divided by 5
					// and by this frame's deltaTime to give degrees per second.
					angVelo = Mathf.DeltaAngle(ang[0].y, ang[4].y) / 5f / Time.deltaTime;
				}
			}
		}
		else if (touchCount == 1) 
		{
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) { 
				state = SteeringState.ONE;
				return;
			}
			else if (touch.phase == TouchPhase.Moved) {

				if (state != SteeringState.ONE)  {
						state = SteeringState.ONE;
				}

				// Pan speed grows with camera height; for example, height 100 gives 100 * 0.0018 =
				// 0.18 per reference pixel before screen scaling.
				yMoveScale = cam.localPosition.y * moveSpeed * screenScaleY;
				xMoveScale = cam.localPosition.y * moveSpeed * screenScaleX;
				Vector2 dPos = touch.deltaPosition;
				// Negating the finger delta makes the ground follow the finger.
				Vector3 mPos = new Vector3 (-dPos.x * xMoveScale, 0f, -dPos.y * yMoveScale);
				tran.Translate (mPos);

				// border is a squared radius: a position farther than sqrt(border) from the origin
				// (70 for 4900) is pulled back onto that sphere.
				if(tran.position.sqrMagnitude > border)
					tran.position = tran.position.normalized * Mathf.Sqrt(border);
			}
			else if (touch.phase == TouchPhase.Ended) { 
				// The main camera's velocity at release seeds the pan fling, flattened to the
				// ground plane.
				velo = Camera.main.velocity;
				velo.y = 0f;
			}

			if (Mathf.Abs (angVelo) > 3f) {
				float angle = angVelo * Time.deltaTime;
				tran.Rotate (0f, angle, 0f);
				angVelo *= rotDynamic;
			}
		}
		else
		{	
			// With no touches, the keyboard axes move the rig directly, without the border check.
			float x = Input.GetAxis("Horizontal");
			float y = Input.GetAxis("Vertical");

			tran.Translate(new Vector3(x, 0f, y));

			// The pan fling runs only above 2 units per second and while no spin is active. Each
			// frame it keeps moveDynamic (0.7) of its speed.
			if (velo.sqrMagnitude > 4f && Mathf.Abs(angVelo) < 3f) {
				Vector3 mVelo = velo * Time.deltaTime;
				tran.Translate(mVelo, Space.World);
				if(tran.position.sqrMagnitude > border)
					tran.position = tran.position.normalized * Mathf.Sqrt(border);
				velo *= moveDynamic;
			}

			// A fast pan together with a fast spin cancels the pan.
			if (velo.sqrMagnitude > 4f && Mathf.Abs(angVelo) > 3f)
				velo = Vector3.zero;
			
			if (Mathf.Abs (angVelo) > 3f) {
				float angle = angVelo * Time.deltaTime;
				tran.Rotate (0f, angle, 0f);
				angVelo *= rotDynamic;
			}
		}
	}

	public void Zoom (ButtonInfo bi, string level) 
	{
		StartCoroutine (ZoomCR (bi, level));
	}

	/// <summary>
	/// Waits one second in tutorial mode, otherwise until the frame ends. The level still loads
	/// when a glide is already running or finished.
	/// </summary>
	IEnumerator ZoomCR (ButtonInfo bi, string level) 
	{
		if (PlayerPrefs.GetInt ("Tutorial") == 1)
			yield return new WaitForSeconds (1f);
		else
			yield return new WaitForEndOfFrame ();

		if (!isZooming && !isZoom) {
			zoomHeight = bi.height;
			isZooming = true;
			bi.shift.y = 0f;
			// The target rotation is flattened to yaw only, turned 180 degrees plus the button's
			// angle, and the target point is placed at height zero.
			Vector3 tmp = bi.rotation.eulerAngles;
			tmp.x = 0;
			tmp.y += 180 + bi.angle;
			tmp.z = 0;
			bi.rotation.eulerAngles = tmp;
			endPoint = bi.shift;
			endRot = bi.rotation;
		}
		
		// Outside tutorial mode the level loads 2 seconds after the glide starts.
		if (level != null) {
			if (PlayerPrefs.GetInt ("Tutorial") != 1)
				yield return new WaitForSeconds (2f);
			GameManager.LoadLevel (level);
		}
	}

    /// <summary>
    /// The effects objects are created on first access, not in Start.
    /// </summary>
    public CameraEffects CameraEffects
    {
        get 
        { 
            if (cameraEffects == null)
                cameraEffects = new CameraEffects (this);
            return cameraEffects;
        }
    }

    public CameraEffectPlane Plane
    {
        get 
        { 
            if (effectsPlane == null) 
				effectsPlane = new CameraEffectPlane (Camera.main, cameraEffectsShader, 3.1f, -1);
            return effectsPlane;
        }
    }

    public MonoBehaviour CameraMonoBehaviour 
    {
        get { return this; }
    }
    
    /// <summary>
    /// Position goes through tran, so it works only after Start has run.
    /// </summary>
    public Vector3 Position 
    {
        get { return tran.position; }
        set { tran.position = value; }
    }
}
