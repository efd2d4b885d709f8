/*
 * Keeps a projector shadow at targetTransform plus offset (18 units up by default) and shows the
 * projector only while the target's first child renderer is enabled. The shadow object destroys
 * itself whenever it has no target.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour
{
	private Transform myTransform;
	private Renderer myRenderer;
	private Projector myProjector;
	
	[HideInInspector]
	public Transform targetTransform;
	public Vector3 offset = new Vector3(0f, 18f, 0f);
	
	// Use this for initialization
	void Start ()
	{
		// targetTransform is hidden in the Inspector, so code must assign it before Start runs, or
		// the shadow object is removed.
		if (this.targetTransform == null)
		{
			Destroy(this.gameObject);
			return;
		}
		
		this.myTransform = this.transform;

		this.myRenderer = this.targetTransform.GetComponentInChildren<Renderer>();
		this.myProjector = myTransform.GetComponent<Projector>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(this.myTransform == null || this.targetTransform == null)
		{
			Destroy(this.gameObject);
			return;
		}
		
		this.myTransform.position = this.targetTransform.position + this.offset;
		
		// The projector is written only when it differs, so its enabled state always matches the
		// target renderer's.
		if (this.myProjector.enabled != this.myRenderer.enabled)
		{
			this.myProjector.enabled = this.myRenderer.enabled;
		}
	}
}
