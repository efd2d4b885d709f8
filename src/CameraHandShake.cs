/*
 * Gives an object a wandering, hand-held motion each LateUpdate. Six Perlin-noise streams, two per
 * axis, are summed: a large slow one and a small fast one. Each stream walks a random start point
 * diagonally through noise space. The file also declares serialisable waypoint and path holders.
 */
using UnityEngine;

internal class Noise
{
	private Vector2 seed;
	private float speed;
	
	public Noise(float speed)
	{
		seed = new Vector2(Random.value, Random.value);
		this.speed = speed;
	}

	public float Update()
	{
		seed += Vector2.one * speed * Time.deltaTime;
		// PerlinNoise returns about 0 to 1, which this maps to roughly -1 to 1, so a big radius of
		// 3 moves the object up to about 3 units.
		return Mathf.PerlinNoise(seed.x, seed.y) * 2f - 1f;
	}
}
//

public class CameraHandShake : MonoBehaviour
{
	private Transform myTransform;
	private Vector3 initPos;
	public bool relative = false;

	public float bigRadius = 3;
	public float bigSpeed = 0.5f;
	public float smallRadius = 0.5f;
	public float smallSpeed = 2;

	private Noise noiseBigX, noiseBigY, noiseBigZ;
	private Noise noiseSmallX, noiseSmallY, noiseSmallZ;

	private void Start()
	{
		myTransform = transform;
		initPos = myTransform.localPosition;
		noiseBigX = new Noise(bigSpeed);
		noiseBigY = new Noise(bigSpeed);
		noiseBigZ = new Noise(bigSpeed);
		noiseSmallX = new Noise(smallSpeed);
		noiseSmallY = new Noise(smallSpeed);
		noiseSmallZ = new Noise(smallSpeed);
	}
	
	private void LateUpdate()
	{
		Vector3 pos = new Vector3(
			noiseBigX.Update() * bigRadius + noiseSmallX.Update() * smallRadius,
			noiseBigY.Update() * bigRadius + noiseSmallY.Update() * smallRadius,
			noiseBigZ.Update() * bigRadius + noiseSmallZ.Update() * smallRadius
		);
		
		if (relative)
		{
			// Relative mode adds the offset to the current world position each frame, so offsets
			// pile up instead of staying centred on initPos.
			myTransform.position += pos;
		}
		else
		{
			myTransform.localPosition = initPos + pos;
		}
	}
}
//

[System.Serializable]
public class CameraWaypoint
{
	public Transform position;
	public Transform target;
	public float moveTime;

	public CameraWaypoint()
	{
		moveTime = 1f;
	}

	public Vector3 Position
	{ get { return position.position; } }
	public Vector3 Target
	{ get { return target.position; } }
	public float MoveTime
	{ get { return moveTime; } }
}
//

/// <summary>
/// contains the path for the camWaypoints mode
/// it only can get the new position of the camera, cause the camera needs 
/// the position where it have to heading contains the waypoints autmatically
/// </summary>
[System.Serializable]
public class CameraPath
{
	public string id = string.Empty;
	public CameraWaypoint[] waypoints = new CameraWaypoint[0];
}
