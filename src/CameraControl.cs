/*
 * Keeps a camera following GameManager.CameraTarget in each LateUpdate. It eases the camera's
 * offset and look-at point toward the active CameraConfiguration by a per-frame step that comes
 * from the Speed passed to SetMode. It also runs scripted tours: one coroutine hops between
 * transforms, and another plays keyframed position and look-at curves. Both tours end with a fade,
 * SetMode(Default, Slow) and a one-time callback. Frustum normals are rebuilt every frame for
 * IsInFrustum and GetScreenPosition. Shake, flash, fade and zoom effects are created lazily
 * through CameraEffects, run as coroutines on this behaviour, and draw on one shared plane placed
 * in front of the camera.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

public class CameraControl : MonoBehaviour, ICameraEffectsOwner
{
	//field
	private Camera myCamera;
	/// <summary>
	/// This is an offset from camPos, not a world point, because LateUpdate aims the camera at
	/// camTarget + camPos.
	/// </summary>
	private Vector3 camTarget = Vector3.zero;
	/// <summary>
	/// Only the waypoint tour creates this object. Mode 14 turns the camera toward it every frame,
	/// and the tour destroys it when it ends.
	/// </summary>
	private GameObject lookAtTarget;
	
	/// <summary>
	/// The side normals are stored in the order left, right, top, bottom. GetScreenPosition relies
	/// on indices 0 to 3 following this order.
	/// </summary>
	private Vector3[] planes = new Vector3[4];
	
	/// <summary>
	/// This array is indexed by the integer value of CameraMode, so it needs an entry at every mode
	/// value used, including indices 13 and 14, which the tours use.
	/// </summary>
	public CameraConfiguration[] camMode;
	/// <summary>
	/// Only SetMode and the tour coroutines assign this. LateUpdate reads it in every mode except
	/// 14, so one of them must run before the first LateUpdate.
	/// </summary>
	private CameraConfiguration actualCamMode;
	/// <summary>
	/// Chooses the LateUpdate branch. Mode 1 can mirror the offsets while reversing, 2 and 13 ease
	/// camPos toward the target, 14 only looks at lookAtTarget, and any other value follows the
	/// target directly.
	/// </summary>
	private int camModeNo;
	/// <summary>
	/// Records whether the previous frame used the mirrored offsets, so that mode 1 keeps them
	/// while the car reverses slowly or has stopped after reversing.
	/// </summary>
	private DriveMode lastMode = DriveMode.STOP;
	/// <summary>
	/// The step length per frame for the MoveTowards calls. The offset moves by this much and the
	/// look-at offset by twice this much.
	/// </summary>
	private float dynamics;

	private Transform targetTransform;
	
	private Vector3 targetVelo;
	/// <summary>
	/// The followed point. The camera is placed at camPos + camShift.
	/// </summary>
	private Vector3 camPos;
	
	/// <summary>
	/// A zero shift means the offset has not been set up yet, or was reset by LoadOnCheckpoint.
	/// Mode 1 and the default mode then snap to the configuration instead of easing.
	/// </summary>
	private Vector3 camShift;
	private Vector3 newCamShift;
	private Transform tran;
	
	/// <summary>
	/// True while a tour runs. Clearing it, through SkipShowTransforms or SetMode, ends the tour's
	/// waiting loops on their next frame.
	/// </summary>
	private bool showTransforms;

	//
	#region camera effects
	#region fields
	public Shader cameraEffectsShader; // used to create Plane
	private CameraEffectPlane effectsPlane; // the drawplane
	private CameraEffects cameraEffects;
	#endregion
	#endregion
	
	//

	void Start()
	{

		Application.targetFrameRate = 60;
		
		myCamera = camera;
		
		tran = transform;
		
		targetTransform = GameManager.CameraTarget;
		camPos = targetTransform.position;
		
		camShift = Vector3.zero;
		
		// The camera starts exactly on the target with a zero shift. The first LateUpdate in mode
		// 1 or the default mode therefore jumps straight to the configured offset.
		tran.position = targetTransform.position + camShift;
		
		transform.LookAt(camPos);
		
		// Computed here as well so that IsInFrustum and GetScreenPosition have planes before the
		// first LateUpdate.
		UpdateFrustumPlanes();
	}
//

	void LateUpdate()
	{
		// This runs before the camera is moved below, so the planes reflect the pose from the
		// previous frame.
		UpdateFrustumPlanes();
		//get new values
		switch (camModeNo)
		{
		// Follows the target without easing, but mirrors the configured z offsets when the car is
		// reversing.
		case 1:
			camPos = targetTransform.position;
			
			// The mirrored view is used when the car reverses faster than 10 units per second
			// toward world -z. It also continues while the car is reversing or stopped right after
			// a mirrored frame. Switching to reverse therefore only flips the view once velocity.z
			// drops below -10.
			if ((GameManager.Car.driveMode == DriveMode.BACK && GameManager.Car.rigidbody.velocity.z < -10f) ||
				(GameManager.Car.driveMode == DriveMode.STOP && lastMode == DriveMode.BACK) ||
			(GameManager.Car.driveMode == DriveMode.BACK && lastMode == DriveMode.BACK))
			{
				// Negating z moves the camera to the opposite side along z. For example, shift (0,
				// 3, -6) becomes (0, 3, 6).
				Vector3 newShift = new Vector3(actualCamMode.shift.x, actualCamMode.shift.y, -actualCamMode.shift.z);
				newCamShift = newShift;
				
				newShift = new Vector3(actualCamMode.cameraTarget.x, actualCamMode.cameraTarget.y, -actualCamMode.cameraTarget.z);
				// With dynamics 0.3 the look-at offset moves at most 0.6 per frame, and it is set
				// exactly once it is closer than that.
				if (Vector3.Distance(camTarget, newShift) < dynamics * 2f)
				{
					camTarget = newShift;	
				} else
				{
					camTarget = Vector3.MoveTowards(camTarget, newShift, dynamics * 2f);
				}
				
				lastMode = DriveMode.BACK;
			}
			else
			{
				lastMode = DriveMode.FORWARD;
				newCamShift = actualCamMode.shift;
				
				if (Vector3.Distance(camTarget, actualCamMode.cameraTarget) < dynamics * 2f)
				{
					camTarget = actualCamMode.cameraTarget;	
				} else
				{
					camTarget = Vector3.MoveTowards(camTarget, actualCamMode.cameraTarget, dynamics * 2f);
				}
			}
			
			// A zero shift jumps to the unmirrored configuration and look-at offset, replacing
			// whatever was chosen above for this frame.
			if (camShift.Equals(Vector3.zero))
			{
				camShift = actualCamMode.shift;
				camTarget = actualCamMode.cameraTarget;
			}
			else if (Vector3.Distance(camShift, newCamShift) < dynamics)
			{
				camShift = newCamShift;	
			} else
			{
				camShift = Vector3.MoveTowards(camShift, newCamShift, dynamics);
			}
			break;
		//camera transforms
		case 2:
		// Here camPos itself eases toward the target by dynamics per frame. This produces the
		// travel in the transform tour, which waits until the camera is within 1 unit.
		case 13:
			if (Vector3.Distance(camPos, targetTransform.position) < dynamics)
			{
				camPos = targetTransform.position;
			} else
			{
				camPos = Vector3.MoveTowards(camPos, targetTransform.position, dynamics);
			}
			
			lastMode = DriveMode.FORWARD;
			newCamShift = actualCamMode.shift;

			if (Vector3.Distance(camTarget, actualCamMode.cameraTarget) < dynamics * 2f)
			{
				camTarget = actualCamMode.cameraTarget;	
			} else
			{
				camTarget = Vector3.MoveTowards(camTarget, actualCamMode.cameraTarget, dynamics * 2f);
			}
			
			if (Vector3.Distance(camShift, newCamShift) < dynamics)
			{
				camShift = newCamShift;	
			} else
			{
				camShift = Vector3.MoveTowards(camShift, newCamShift, dynamics);
			}
			break;
		// In mode 14 the camera's position comes from the Animation clip playing on this object,
		// so only its rotation is set here.
		case 14:
			tran.LookAt(lookAtTarget.transform);
			break;
		// Follows the target directly and eases only the offset and the look-at offset.
		default:
			camPos = targetTransform.position;
			
			lastMode = DriveMode.FORWARD;
			newCamShift = actualCamMode.shift;

			if (Vector3.Distance(camTarget, actualCamMode.cameraTarget) < dynamics * 2f)
			{
				camTarget = actualCamMode.cameraTarget;	
			} else
			{
				camTarget = Vector3.MoveTowards(camTarget, actualCamMode.cameraTarget, dynamics * 2f);
			}
			
			if (camShift.Equals(Vector3.zero))
			{
				camShift = actualCamMode.shift;
				camTarget = actualCamMode.cameraTarget;
			}
			else if (Vector3.Distance(camShift, newCamShift) < dynamics)
			{
				camShift = newCamShift;	
			} else
			{
				camShift = Vector3.MoveTowards(camShift, newCamShift, dynamics);
			}
			break;
		}
		
		// Mode 14 is skipped so that the animated position is not overwritten.
		if (camModeNo != 14)
		{
			tran.position = camPos + camShift;
			tran.LookAt(camTarget + camPos);
		}
		}
//

	void LoadOnCheckpoint()
	{
		// The zero shift makes the next LateUpdate in mode 1 or the default mode snap to the
		// configuration. With the car in FORWARD, none of mode 1's reverse conditions hold.
		camShift = Vector3.zero;
		GameManager.Car.driveMode = DriveMode.FORWARD;
	}
//

	public void SetMode(CameraMode mode, Speed speed)
	{
		// Clearing the flag also ends any running tour loop. The target is read again because the
		// transform tour replaces targetTransform.
		showTransforms = false;
		
		//ModeNo aktualisieren
		camModeNo = (int) mode;
		
		//dynamics carUpdate
		dynamics = Dynamic(speed);

		//ActualCamMode aktualisieren
		actualCamMode = camMode[camModeNo];
		
		//Target updaten
		targetTransform = GameManager.CameraTarget;
	}
//

	public void SaveCamMode()
	{
		// Looks for the Speed whose Dynamic value exactly equals dynamics, visiting values in the
		// order Enum.GetValues returns them. If none matches, the last value visited is stored.
		// VeryFast and the default case both give 0.9, so the first value that maps to 0.9 wins.
		foreach(Speed sp in Enum.GetValues(typeof(Speed)))
		{
			//LÃ¶sungsansatz
			if (Dynamic(sp) == dynamics)
			{
				GameState.cameraSpeed = sp;
				break;
			} else
			{
				GameState.cameraSpeed = sp;
			}
		}
		GameState.cameraMode = (CameraMode) camModeNo;
	}
//

	private float Dynamic(Speed speed)
	{
		// Converts a speed into a step in world units per frame. Values not listed get 0.9.
		// SuperFast, which the tours use, moves 7 units per frame.
		switch(speed)
		{
		case Speed.VerySlow:
			return 0.1f;
		case Speed.Slow:
			return 0.3f;
		case Speed.Medium:
			return 0.5f;
		case Speed.Fast:
			return 0.7f;
		case Speed.VeryFast:
			return 0.9f;
		case Speed.SuperFast:
			return 7f;
		default:
			return 0.9f;
		}
	}
//

	#region cameraEffectProperties
	// Get our effect objects
	public CameraEffects CameraEffects
	{ get { if (cameraEffects == null)
			cameraEffects = new CameraEffects(this);
		return cameraEffects; } }
	
	/// <summary>
	/// Built on first access: a plane 3.1 units in front of this camera using cameraEffectsShader.
	/// The -1 leaves the material's render queue unchanged. Flash and fade both draw on this one
	/// plane.
	/// </summary>
	public CameraEffectPlane Plane
	{ get { if (effectsPlane == null)
			effectsPlane = new CameraEffectPlane(camera, cameraEffectsShader, 3.1f, -1);
		return effectsPlane; } }
	
	/// <summary>
	/// Effects start their coroutines on this behaviour, so those coroutines stop if this object is
	/// destroyed or deactivated.
	/// </summary>
	public MonoBehaviour CameraMonoBehaviour
	{ get { return this; } }
	
	/// <summary>
	/// The camera's world position, which CameraShake reads and writes.
	/// </summary>
	public Vector3 Position
	{ get { return tran.position; } set { tran.position = value; } }
	#endregion
	
	#region frustumMethods
	/// <summary>
	/// Builds the view-projection matrix and combines row 3 with plus or minus rows 0 and 1, the
	/// usual way to get clip planes from such a matrix. The cast to Vector3 keeps only each plane's
	/// normal, drops its distance term, and normalises it.
	/// </summary>
	private void UpdateFrustumPlanes()
	{
		// Get the camera frustum planes
		Matrix4x4 VP = myCamera.projectionMatrix * myCamera.worldToCameraMatrix;
		planes[0] = leftPlane = ((Vector3)(VP.GetRow(3) - VP.GetRow(0))).normalized;
		planes[1] = rightPlane = ((Vector3)(VP.GetRow(3) + VP.GetRow(0))).normalized;
		planes[2] = topPlane = ((Vector3)(VP.GetRow(3) - VP.GetRow(1))).normalized;
		planes[3] = bottomPlane = ((Vector3)(VP.GetRow(3) + VP.GetRow(1))).normalized;
		forward = myCamera.transform.forward;
	}
	
	/// <summary>
	/// Tests a sphere against the four side normals, measured from the camera position, so near and
	/// far distance are not checked. The sphere is rejected if it lies more than radius behind any
	/// normal. With radius 2, a dot of -3 rejects and a dot of -1 passes.
	/// </summary>
	public bool IsInFrustum(Vector3 pos, float radius)
	{
		pos -= tran.position;
		
		// Test left and right planes
		if (Vector3.Dot(pos, leftPlane) < -radius)
			return false;
		if (Vector3.Dot(pos, rightPlane) < -radius)
			return false;
		if (Vector3.Dot(pos, topPlane) < -radius)
			return false;
		if (Vector3.Dot(pos, bottomPlane) < -radius)
			return false;
			
		return true;
	}
	
	/// <summary>
	/// Casts a ray from the followed target toward pos and intersects it with planes through the
	/// camera that have the stored normals. The nearest hit at a non-negative distance decides the
	/// screen edge, and the other axis is set by the ratio of distances to the two opposite planes.
	/// </summary>
	public Vector3 GetScreenPosition(Vector3 pos, float width, float height)
	{
		// We must have an object to project onto
		Vector3 start = targetTransform.position;
		Vector3 end = tran.position;
		Vector3 result = Vector3.zero;
		// Create ray from pos to screen
		Vector3 ray = (pos - start).normalized;
		
		// Now pick the closest screen intersection point
		float mind = float.MaxValue;
		// Stays -1 when the ray is parallel to every plane or every hit lies behind start. No
		// branch below then runs, and (0, 0, 0) is returned.
		int imind = -1;
		float right=0, left=0, top=0, bottom=0;
		for (int i = 0; i < planes.Length; i++)
		{
			float denom = Vector3.Dot(ray, planes[i]);
			if (Mathf.Abs(denom) < float.Epsilon)
				continue;
			
			// This is the distance along the ray from start to the plane that passes through end
			// with normal planes[i].
			float d = Vector3.Dot(end - start, planes[i]) / denom;
			if ((d < 0) || (d > mind))
				continue;
			
			imind = i;
			mind = d;
			pos = start + ray * d;
		}
		
		// Compute planar mapping
		pos -= end;
		// Index 0 maps to the right edge (x = width), 1 to x = 0, 2 to y = 0 and 3 to y = height.
		if (imind == 0)
		{
			top = Vector3.Dot(pos, topPlane);
			bottom = Vector3.Dot(pos, bottomPlane);
			result.x = width;
			// For example, top 1 and bottom 3 give y = 1/4 of height.
			result.y = (top / (top + bottom)) * height;
		}
		else if (imind == 1)
		{
			top = Vector3.Dot(pos, topPlane);
			bottom = Vector3.Dot(pos, bottomPlane);
			result.x = 0;
			result.y = (top / (top + bottom)) * height;
		}
		else if (imind == 2)
		{
			right = Vector3.Dot(pos, rightPlane);
			left = Vector3.Dot(pos, leftPlane);
			result.x = (right / (right + left)) * width;
			result.y = 0;
		}
		else if (imind == 3)
		{
			right = Vector3.Dot(pos, rightPlane);
			left = Vector3.Dot(pos, leftPlane);
			result.x = (right / (right + left)) * width;
			result.y = height;
		}
		
		return result;
	}
	#endregion
	
	#region showTransforms
	/// <summary>
	/// Tours the transforms at SuperFast speed and pauses 0.5 seconds on each. The callback runs
	/// once, while the screen is faded out.
	/// </summary>
	public void ShowTransforms(Transform[] transforms, CameraCallback callback)
	{
		showTransforms = true;
		showTransformsCallback = callback;
		StartCoroutine(MultiTransCamera(transforms, Speed.SuperFast, 0.5f));
	}
		
	/// <summary>
	/// Plays smoothed curves through the positions and look-at points. moveTimes holds the duration
	/// of each segment, and these are added up into keyframe times.
	/// </summary>
	public void ShowTransforms (Vector3[] transforms, Vector3[] targets, float[] moveTimes, CameraCallback callback)
	{
		showTransforms = true;
		showTransformsCallback = callback;
		StartCoroutine(MultiTransCamera(transforms, targets, moveTimes, Speed.SuperFast));
	}

	public void SkipShowTransforms()
	{
		// The tour loops notice this on their next frame and go on to the fade-out, so the
		// callback still runs.
		showTransforms = false;
	}
	
//------------------------------------------------

	private IEnumerator MultiTransCamera(Transform[] trans, Speed speed, float stayOnTime)
	{
		// Mode 13 eases both camPos and the offset toward each transform in turn. At SuperFast, 7
		// units per frame, a 70-unit hop takes about 10 frames.
		camModeNo = 13;
		actualCamMode = camMode[13];
		
		
		foreach(Transform t in trans)
		{
			targetTransform = t;
			dynamics = Dynamic(speed);
		
			while (Vector3.Distance(camPos, targetTransform.position) > 1f && showTransforms)
			{
				yield return null;
			}
		
			// A skip leaves the loop but still falls through to the fade and reset below.
			if (!showTransforms) break;
			
			yield return new WaitForSeconds(stayOnTime);
		}
		
		// Fades to black over 1 second. While the screen is hidden it switches back to
		// Default/Slow and runs the callback, then fades in. The callback is cleared so it fires
		// only once.
		GameManager.CameraEffects.Fade.FadeOut(1f);
		
		//------
		yield return new WaitForSeconds(1f);
		
		SetMode(CameraMode.Default, Speed.Slow);
		if (showTransformsCallback != null)
		{
			showTransformsCallback();
			showTransformsCallback = null;
		}
		
		GameManager.CameraEffects.Fade.FadeIn(1f); 
		
		
		yield return new WaitForSeconds(1f);
	}
	
	/// <summary>
	/// Inner points get a central-difference tangent, (next - previous) / (time difference), and
	/// the end points get zero. Positions 0, 4, 10 at times 0, 1, 3 give a middle tangent of 10/3.
	/// times must be at least as long as positions.
	/// </summary>
	private void CreateTangents(Vector3[] positions, float[] times, ref Vector3[] tangentsIn, ref Vector3[] tangentsOut)
	{
		// create space for tangents
		tangentsIn = new Vector3[positions.Length];
		tangentsOut = new Vector3[positions.Length];

		for (int i = 0; i < positions.Length; ++i)
		{
			Vector3 tangent = Vector3.zero;
			
			// "smooth" tangents means make tangent an average of the tangent
			// to the previous point and the tangent to the next point              
			if (i > 0 && i < positions.Length-1)
				tangent = (positions[i + 1] - positions[i - 1]) / (times[i+1] - times[i-1]);
			
			tangentsIn[i] = tangent;
			tangentsOut[i] = tangent;
		}
	}
	
	/// <summary>
	/// In mode 14 an Animation on this object plays the position curve, and a new GameObject's
	/// Animation plays the look-at curve, which LateUpdate turns the camera toward. trans, targets
	/// and moveTimes must be the same length and have at least one entry.
	/// </summary>
	private IEnumerator MultiTransCamera(Vector3[] trans, Vector3[] targets, float[] moveTimes, Speed speed)
	{
		camModeNo = 14;
		actualCamMode = camMode[14];
		dynamics = Dynamic(speed);
		
		camShift = Vector3.zero;
		actualCamMode.shift = trans[0];
		actualCamMode.cameraTarget = targets[0];

		AnimationClip cameraClip = new AnimationClip();
		AnimationClip targetClip = new AnimationClip();
		int count = trans.Length;

		cameraClip.ClearCurves();
		targetClip.ClearCurves();

		// Keyframe i sits at the sum of the first i+1 durations. For example, moveTimes 1, 2, 0.5
		// give times 1, 3, 3.5.
		float[] absoluteTimes = new float[moveTimes.Length];
		float animTime = 0;
		for (int i = 0; i < absoluteTimes.Length; i++)
		{
			animTime += moveTimes[i];
			absoluteTimes[i] = animTime;
		}
		
		Keyframe[] posX = new Keyframe[count];
		Keyframe[] posY = new Keyframe[count];
		Keyframe[] posZ = new Keyframe[count];

		for (int i = 0; i < count; i++)
		{
			posX[i] = new Keyframe(absoluteTimes[i], trans[i].x);
			posY[i] = new Keyframe(absoluteTimes[i], trans[i].y);
			posZ[i] = new Keyframe(absoluteTimes[i], trans[i].z);
		}

		AnimationCurve AposX = new AnimationCurve(posX);
		AnimationCurve AposY = new AnimationCurve(posY);
		AnimationCurve AposZ = new AnimationCurve(posZ);
		for (int i = 0; i < count; i++)
		{
			// A weight of 0 makes each key's in-tangent equal to its out-tangent, so the path has
			// no corners at the waypoints.
			AposX.SmoothTangents(i, 0f);
			AposY.SmoothTangents(i, 0f);
			AposZ.SmoothTangents(i, 0f);
		}
		
		// The curves drive localPosition, so the values are in the parent's space. They equal
		// world positions only when there is no parent.
		cameraClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AposX);
		cameraClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AposY);
		cameraClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AposZ);
		gameObject.AddComponent<Animation>();
		animation.AddClip(cameraClip, "clip");
		// Once plays the clip a single time, so isPlaying becomes false after the last keyframe
		// time.
		animation.wrapMode = WrapMode.Once;
		animation.Play("clip");
		
		
		#region target
		for (int i = 0; i < count; i++)
		{
			posX[i] = new Keyframe(absoluteTimes[i], targets[i].x);
			posY[i] = new Keyframe(absoluteTimes[i], targets[i].y);
			posZ[i] = new Keyframe(absoluteTimes[i], targets[i].z);
		}

		AposX = new AnimationCurve(posX);
		AposY = new AnimationCurve(posY);
		AposZ = new AnimationCurve(posZ);
		for (int i = 0; i < count; i++)
		{
			AposX.SmoothTangents(i, 0f);
			AposY.SmoothTangents(i, 0f);
			AposZ.SmoothTangents(i, 0f);
		}
		
		targetClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AposX);
		targetClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AposY);
		targetClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AposZ);
		
		// A plain object whose position is animated by the look-at clip. Both clips share the same
		// keyframe times, so they end together.
		lookAtTarget = new GameObject();
		lookAtTarget.AddComponent<Animation>();
		lookAtTarget.animation.AddClip(targetClip, "clip");
		lookAtTarget.animation.wrapMode = WrapMode.Once;
		lookAtTarget.animation.Play("clip");
		#endregion
		
		// Waits until the camera clip ends or the tour is skipped.
		while (animation.isPlaying && showTransforms)
		{
			yield return null;
		}
		
		GameManager.CameraEffects.Fade.FadeOut(1f);
		
		//------
		yield return new WaitForSeconds(1f);
		
		// The mode leaves 14 before the look-at object is destroyed, so LateUpdate no longer reads
		// lookAtTarget.
		SetMode(CameraMode.Default, Speed.Slow);
		
		//delete animation
		Destroy(animation);
		Destroy(lookAtTarget);
		
		if (showTransformsCallback != null)
		{
			showTransformsCallback();
			showTransformsCallback = null;
		}
		
		GameManager.CameraEffects.Fade.FadeIn(1f); 
		
		
		yield return new WaitForSeconds(1f);
	}
	#endregion

	#region fields
	/// <summary>
	/// These are unit normals set by UpdateFrustumPlanes, not full planes.
	/// </summary>
	private Vector3 leftPlane;
	private Vector3 rightPlane;
	private Vector3 topPlane;
	private Vector3 bottomPlane;
	private Vector3 forward;
	
	private CameraCallback showTransformsCallback;
	#endregion
}

#region CAMERA EFFECTS
/// <summary>
/// A quad that is parented to a camera and covers its view. The effect colour is carried in the
/// mesh's vertex colours, so changing the colour or alpha rewrites that array.
/// </summary>
public class CameraEffectPlane
{
	// Plane rendering
	private Renderer myRenderer;
	private Material myMaterial;
	private Mesh myMesh;
	private bool enabled;
	
	// Effect settings
	private Color color = new Color(0,0,0,0);
	
	private Vector3 localPosition = new Vector3(0, 0, 0.4f);
	private Quaternion localRotation = Quaternion.Euler( 270, 0,0);
	private readonly Vector3 normal = -Vector3.up;
	
	public CameraEffectPlane(Camera parentCamera, Shader shader, float distance, int renderQueue)
	{
		// The distance replaces the default z of 0.4.
		localPosition.z = distance;
		
		// Create plane on which we display the effect
		GameObject planeObject = new GameObject("CameraEffectPlane");
		Transform planeT = planeObject.transform;
		planeT.parent = parentCamera.transform;
		planeT.localPosition = localPosition;
		planeT.localRotation = localRotation;
		
		// Create components and get shortcuts
		MeshFilter mF = (MeshFilter)planeObject.AddComponent(typeof(MeshFilter));
		MeshRenderer mR = (MeshRenderer)planeObject.AddComponent(typeof(MeshRenderer));
		mR.castShadows = false;
		mR.receiveShadows = false;
		myMesh = mF.mesh;
		
		// Create mesh data
		Vector3[] vertices = new Vector3[4];
		Vector2[] uvs = new Vector2[4];
		Vector3[] normals = new Vector3[]{normal, normal, normal, normal};
		int[] triangles = new int[]{0, 3, 1, 3, 2, 1};
		
		// Get camera frustum extremes
		float dist = planeT.localPosition.z;
		// The corners are taken one pixel outside each screen edge at depth dist, so the quad
		// covers the whole view.
		vertices[0] = parentCamera.ScreenToWorldPoint(new Vector3(-1	, Screen.height+1	, dist));	// Lower left
		vertices[1] = parentCamera.ScreenToWorldPoint(new Vector3(-1	, -1 				, dist));	// Upper left
		vertices[2] = parentCamera.ScreenToWorldPoint(new Vector3(Screen.width+1, -1 				, dist));	// Upper right
		vertices[3] = parentCamera.ScreenToWorldPoint(new Vector3(Screen.width+1, Screen.height+1	, dist));	// Lower right
		
		// Convert to plane local space
		vertices[0] = planeT.InverseTransformPoint(vertices[0]);
		vertices[1] = planeT.InverseTransformPoint(vertices[1]);
		vertices[2] = planeT.InverseTransformPoint(vertices[2]);
		vertices[3] = planeT.InverseTransformPoint(vertices[3]);
		
		myMesh.vertices = vertices;
		myMesh.uv = uvs;
		myMesh.normals = normals;
		// This comes after the vertices are set because Unity requires the colour array to match
		// the vertex count.
		UpdateMeshColor();
		myMesh.triangles = triangles;
		myMesh.RecalculateBounds();
		
		// Create material, shouldn't have more than a simple color since
		// it would be a problem with multiple effects at the same time
		myMaterial = new Material(shader);
		// With -1 the shader's own render queue is kept.
		if (renderQueue != -1) myMaterial.renderQueue = renderQueue;
		myRenderer = mR;
		myRenderer.material = myMaterial;
	}
	
	// Property that enables or disables rendering the effect
	public bool Enabled
	{
		get
		{
			return enabled;
		}
		set
		{
			if (enabled == value) return; // Redundant if
			enabled = value;
			if (myRenderer != null)
				myRenderer.enabled = enabled;
			else
				Debug.Log("CameraEffectPlane.Enabled: myRenderer is null");
		}
	}
	
	// Property to get and set the effect's color
	public Color Color
	{
		get
		{
			return color;
		}
		set
		{
			if (color == value) return; // Redundant if
			color = value;
			UpdateMeshColor();
		}
	}
	
	// Property to get or set the effect alpha
	public float Alpha
	{
		get
		{
			return color.a;
		}
		set
		{
			if (color.a == value) return; // Redundant if
			color.a = value;
			UpdateMeshColor();
		}
	}
	
	// Update mesh colors array
	private void UpdateMeshColor()
	{
		myMesh.colors = new Color[] { color, color, color, color };
	}
}
//

public abstract class CameraEffect
{
	// Parent camera
	protected ICameraEffectsOwner parent;
	
	// Time at start
	protected float timeStart;
	// Effect duration
	protected float duration;
	// Flag to know if coroutine already active
	private bool coroutineActive = false;
	
	// Finalization callback
	public CameraEffectCallback finishedCallback;
	/// <summary>
	/// When true, times come from Time.time; otherwise from GameManager.GameTime. timeStart is
	/// taken from whichever clock was chosen, so the flag should not change while an effect runs.
	/// </summary>
	public bool useGlobalTime = true;
	
	protected CameraEffect(ICameraEffectsOwner parent)
	{
		this.parent = parent;
	}
	
	// This is called to start effect in its coroutine
	// there are two implementations for the different effect needs old and new need of paramters
	//paras che ich bekommen soll: f[0] = speed, f[1] = factor, f[2] = duration
	public virtual void Start(params float[] f)// '...' is equal as 'params'
	{
	}
	
	public virtual void Start()
	{
	}
	
	// Method that is overridden for each new effect
	// This is called each frame during the effect period
	// parameter 'time' is the time from start
	protected virtual void Process(float time)
	{
	}
	
	// Called when finished, restores effect defaults
	protected virtual void FinalEffect()
	{
	}
	
	protected float TimeNow
	{
		get{ return (useGlobalTime ? Time.time : GameManager.GameTime); }
	}
	
	protected float TimeFromStart
	{
		get{ return (useGlobalTime ? Time.time - timeStart : GameManager.GameTime - timeStart); }
	}
	
	public virtual bool IsActive
	{
		get
		{
			// Becomes false once the duration has passed, or straight away after the coroutine
			// zeroes duration.
			return (useGlobalTime ? Time.time - timeStart < duration : GameManager.GameTime - timeStart < duration);
		}
	}
	
	// [INTERNAL] Start the coroutine
	protected void StartCoroutine()
	{
		// Each effect runs at most one coroutine. A repeated Start only updates timeStart and
		// duration, which the running loop reads every frame.
		if (coroutineActive) return; // Do not start another coroutine
		
		// Create the coroutine
		coroutineActive = true;
		parent.CameraMonoBehaviour.StartCoroutine(ProcessCoroutine());
	}
	
	private IEnumerator ProcessCoroutine()
	{
		// While it's time, processes the effect
		while (TimeFromStart < duration)
		{
			Process(TimeFromStart);
			yield return null;
		}
		// Final effect
		duration = 0; // Force idle
		// duration is zeroed and the flag cleared before the callback runs. A Start called from
		// the callback therefore starts fresh with its own coroutine instead of extending the old
		// one.
		FinalEffect();
		coroutineActive = false;
		if (finishedCallback != null) finishedCallback();
		yield return null;
	}
}

//shake effect
[Serializable]
public class CameraShake : CameraEffect
{
	private float speed, factor;
	
	public CameraShake(ICameraEffectsOwner parent) : base(parent)
	{
	}
	
	/// <summary>
	/// f holds speed, factor and duration. A repeated call with the same speed and factor while the
	/// effect is running only extends it to end no earlier than now + f[2]. For example, if it
	/// started at 10 for 0.2 seconds, the same call at 10.15 makes the duration 0.35. Any other
	/// call restarts the effect from now.
	/// </summary>
	public override void Start(params float[] f)
	{
		//when this effect has allrady start
		if (duration > 0 && speed == f[0] && factor == f[1] && f[2] > 0)
		{
			if (timeStart + duration < TimeNow + f[2])
			{
				duration = TimeNow + f[2] - timeStart;
			}
		} else
		{
			timeStart = TimeNow;
			speed = f[0];
			factor = f[1];
			duration = f[2];
		}
		
		// Start coroutine process
		StartCoroutine();
	}
	
	public void Start(float speed, float factor, float duration)
	{
		Start(new float[]{speed, factor, duration});
	}
	
	public override void Start()
	{
		Start(18, 4, 0.2f);		
	}
	
	protected override void Process(float time)
	{
		// Only game-time shakes pause. Global-time shakes keep running while the game is paused.
		if (GameManager.Paused && !useGlobalTime)
			return;
		
		// PingPong(period, 2) - 1 swings between -1 and 1 and starts at 0, because time 0 gives a
		// period of 1. One full swing takes 1/speed seconds, so 1/18 second at the default speed.
		float period = 4 * (time * speed + 0.25f); // Controls timing of the shake
		float offs = (Mathf.PingPong(period, 2) - 1) * factor; // Controls the shake offset
		
		// The offset is added to the current position each frame instead of to a stored base
		// position.
		Vector3 pos = parent.Position; // Camera local position
		pos.x += offs; // We will offset to the right this time
		parent.Position = pos; // Set the new camera local position
	}
}
//

//flash effekt(white)
[Serializable]
public class CameraFlash : CameraEffect
{
	// Overlay plane
	private CameraEffectPlane plane;
	// Flash variables
	private float minAlpha, maxAlpha = 0.9f;
	private float speed;
	
	// Constructor
	public CameraFlash(ICameraEffectsOwner parent) : base(parent)
	{
		// Get plane shortcut
		plane = parent.Plane;
	}
	
	/// <summary>
	/// f holds speed and duration. The same extension rule as the shake applies, matched on speed
	/// only.
	/// </summary>
	public override void Start(params float[]f)
	{
		//when this effect has allrady start
		if (duration > 0 && speed == f[0] && f[1] > 0)
		{

			if (timeStart + duration < TimeNow + f[1])
			{
				duration = TimeNow + f[1] - timeStart;
			}
		} else
		{
			timeStart = TimeNow;
			speed = f[0];
			duration = f[1];
		}
		
		// Start coroutine process
		StartCoroutine();
	}
	
	public void Start(float speed, float duration)
	{
		Start(new float[]{speed, duration});
	}
	
	public override void Start()
	{
		Start(18, 0.2f);
	}
	
	// Effect process
	protected override void Process(float time)
	{
		// The argument advances 2*speed per second, so the alpha goes from minAlpha (0) up to 0.9
		// and back every 1/speed seconds.
		float pp = Mathf.PingPong(2 * time * speed, 1);
		float a = minAlpha * (1 - pp) + maxAlpha * pp;		
		if (!plane.Enabled) plane.Enabled = true;
		plane.Alpha  = a;
	}
	
	// Final
	protected override void FinalEffect ()
	{
		// The plane is hidden at the end, and its alpha is left at the last value set.
		plane.Enabled = false;
	}
}
//

//fade effekt(black)
[Serializable]
public class CameraFade : CameraEffect
{
	// Overlay plane
	private CameraEffectPlane plane;
	// Fade variables
	public Color color = Color.black;
	private float baseAlpha, targetAlpha;
	
	// Constructor
	public CameraFade(ICameraEffectsOwner parent) : base(parent)
	{
		// Get plane shortcut
		plane = parent.Plane;
	}
	
	// Start based on target RGB (base RGB assumed plane RGB)
	public override void Start(params float[] f)
	{
		//if same effect is already started
		if (duration > 0 && targetAlpha == f[0] && f[1] > 0)
		{
			// DO NOTHING
		}
		else
		{
			// A call while a fade toward the same targetAlpha is still running is ignored apart
			// from the coroutine check. Otherwise the fade restarts now, from f[2] if given or
			// else from the plane's current alpha.
			timeStart = TimeNow;
			if (f.Length == 3) baseAlpha = f[2];
			else baseAlpha = plane.Alpha;
			
			plane.Alpha = baseAlpha;
			targetAlpha = f[0];
			duration = f[1];
		}
		
		// Start coroutine process
		StartCoroutine();
	}

	// Start with base alpha
	public void Start(float targetAlpha, float duration, float baseAlpha)
	{
		Start(new float[]{targetAlpha, duration, baseAlpha});
	}	
	
	// Start without base alpha
	public void Start(float targetAlpha, float duration)
	{
		Start(new float[]{targetAlpha, duration});
	}
	
	// Start without parameters
	public override void Start()
	{
		
	}
	
	// Method to fade in
	public void FadeIn(float duration)
	{
		// Goes from alpha 1 to 0, while FadeOut goes from 0 to 1. Both set the base alpha on the
		// plane immediately.
		Start(0, duration, 1);
	}
	
	// Method to fade out
	public void FadeOut(float duration)
	{
		Start(1, duration, 0);
	}
	
	public void SetAlpha(float alpha)
	{
		plane.Alpha = alpha;
	}
	
	// Update alpha and enables or disable color plane
	private void UpdateAlpha(float alpha)
	{
		SetAlpha(alpha);
		// Exactly zero hides the plane and any other value shows it, so a finished FadeIn leaves
		// the plane hidden.
		if (alpha == 0f)
		{
			if (plane.Enabled)
			{
				plane.Enabled = false;
			}
		}
		else if (!plane.Enabled)
		{
			plane.Enabled = true;
		}
	}
	
	// Process
	protected override void Process(float time)
	{
		// Normalised progress: with base 0, target 1 and duration 1, time 0.25 gives alpha 0.25.
		// FinalEffect sets the exact target because the loop stops before time reaches duration.
		time /= duration;
		UpdateAlpha(baseAlpha * (1-time) + targetAlpha * time);
	}
	
	// Final
	protected override void FinalEffect()
	{
		UpdateAlpha(targetAlpha);
	}
}
//

//zoom effekt
[Serializable]
public class CameraZoom : CameraEffect
{
	public CameraZoom(ICameraEffectsOwner parent) : base(parent)
	{
	}
	
	// Not callable start
	public override void Start(params float[] f)
	{
		
	}	
	
	public void Start(float targetZoom, float duration)
	{
		Start(new float[]{targetZoom, duration});
	}
	
	private void SetZoom(float zoom)
	{
	}
	
	// Process
	protected override void Process(float time)
	{
	}
	
	// Final
	protected override void FinalEffect()
	{
	}
}


// Camera effects class, which contains all camera effects structures
public class CameraEffects
{
	// Variables
	private ICameraEffectsOwner parent;
	private CameraShake shake;
	private CameraFlash flash;
	private CameraFade fade;
	private CameraZoom zoom;
	
	/// <summary>
	/// Each effect is created on first access and then reused. Repeated Start calls therefore reach
	/// the same instance and can extend an effect that is already running.
	/// </summary>
	public CameraEffects(ICameraEffectsOwner parent)
	{
		this.parent = parent;
	}
	
	// Shake camera effect
	public CameraShake Shake
	{
		get
		{
			if (shake == null) shake = new CameraShake(parent);
			return shake; // Return shake instance
		}
	}
	
	// Flash camera effect
	public CameraFlash Flash
	{
		get
		{
			if (flash == null) flash = new CameraFlash(parent);
			return flash; // Return flash instance
		}
	}
	
	// Fade camera effect
	public CameraFade Fade
	{
		get
		{
			if (fade == null) fade = new CameraFade(parent);
			return fade; // Return fade instance
		}
	}

	// Zoom camera effect
	public CameraZoom Zoom
	{
		get
		{
			if (zoom == null) zoom = new CameraZoom(parent);
			return zoom; // Return zoom instance
		}
	}
}
#endregion
