/*
 * Attaches a trail instance to this object with a half-second trail. Disabling sets an infinite
 * trail time so existing segments never fade, and enabling restores half a second.
 */
using UnityEngine;

public class Trailer : MonoBehaviour {

    public Transform trail = null;
    TrailRenderer tr;

	// Use this for initialization
	void Awake () {
        Transform trt = Instantiate (trail, transform.position, transform.rotation) as Transform;
        trt.parent = transform;
        tr = trt.GetComponent<TrailRenderer> ();
        tr.time = 0.5f;
	}
	
    void OnDisable ()
    {
		if (tr != null)
			tr.time = float.PositiveInfinity;
    }
    
	void OnEnable ()
    {
        if (tr != null)
			tr.time = 0.5f;
    }
}
