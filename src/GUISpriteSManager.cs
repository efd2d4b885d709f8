using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the sprites of one atlas texture as GUISpriteSMesh quads that share one material
/// (GUIManager.guiShader with the atlas and the preset's render queue). Its object sits on the GUI
/// camera, so the quads face the camera; a sprite's DrawLayer sets its distance, higher layers
/// nearer, so they are drawn on top. Freed quads are kept hidden and handed out again. Font atlases
/// are drawn like any other.
/// </summary>
public class GUISpriteSManager : MonoBehaviour
{
	// Distance of layer 0 from the GUI camera, and how much nearer each layer is.
	private const float LAYER_ZERO_DEPTH = 10.0f;
	private const float LAYER_DEPTH = 0.001f;

	private string id;
	private Camera guiCamera;
	private Material material;
	private Transform myTransform;
	private Renderer myRenderer;

	private List<GUISpriteSMesh> usedMeshes = new List<GUISpriteSMesh>();
	private List<GUISpriteSMesh> freeMeshes = new List<GUISpriteSMesh>();

	public void Init(GUIManager manager, Texture texture, Camera guiCamera, int renderQueue, bool isFont)
	{
		// GUIManager names the object "sm_" + the atlas name it was asked for, and that name finds
		// this manager again in GetSpriteManager (the texture's own name may differ, e.g. "hint"
		// gives the "gift" texture).
		id = gameObject.name.Substring("sm_".Length);
		this.guiCamera = guiCamera;

		myTransform = transform;
		myTransform.parent = guiCamera.transform;
		myTransform.localPosition = Vector3.zero;
		myTransform.localRotation = Quaternion.identity;
		// HideGui switches this renderer off to hide every sprite of the atlas (see LateUpdate).
		myRenderer = gameObject.AddComponent<MeshRenderer>();

		material = new Material(manager.guiShader);
		material.mainTexture = texture;
		material.renderQueue = renderQueue;
	}

	public string ID
	{
		get { return id; }
	}

	/// <summary>
	/// Sets the sprite's corners v1..v4 (top-left, bottom-left, bottom-right, top-right, the
	/// GUISpriteSMesh order) in world space from its screen rect, clipped when it is bounded.
	/// </summary>
	public void UpdateSpritePosition(GUISpriteS sprite)
	{
		Rect rect = sprite.IsBounded ? sprite.BoundedScreenRect : sprite.ScreenRect;
		float depth = LAYER_ZERO_DEPTH - sprite.DrawLayer * LAYER_DEPTH;

		sprite.v1 = GUIToWorldPoint(rect.xMin, rect.yMin, depth);
		sprite.v2 = GUIToWorldPoint(rect.xMin, rect.yMax, depth);
		sprite.v3 = GUIToWorldPoint(rect.xMax, rect.yMax, depth);
		sprite.v4 = GUIToWorldPoint(rect.xMax, rect.yMin, depth);
	}

	public GUISpriteSMesh GetSpriteMesh(GUISpriteS sprite)
	{
		GUISpriteSMesh mesh;
		if (freeMeshes.Count > 0)
		{
			mesh = freeMeshes[freeMeshes.Count - 1];
			freeMeshes.RemoveAt(freeMeshes.Count - 1);
		}
		else
		{
			// Identity rotation keeps the quad's right and up along the camera's, facing it.
			mesh = new GUISpriteSMesh(sprite.ID, material, myTransform, Quaternion.identity, -Vector3.forward);
		}

		mesh.Init(sprite);
		usedMeshes.Add(mesh);
		return mesh;
	}

	public void FreeSpriteMesh(GUISpriteSMesh mesh)
	{
		usedMeshes.Remove(mesh);
		mesh.Enabled = false;
		// A free mesh is no longer updated, so its hiding is pushed now.
		mesh.Update();
		freeMeshes.Add(mesh);
	}

	private void Update()
	{
		foreach (GUISpriteSMesh mesh in usedMeshes)
		{
			mesh.Update();
		}
	}

	// The quads have renderers of their own, which mesh.Update turns back on each frame, so a
	// switched-off manager renderer hides them after the updates.
	private void LateUpdate()
	{
		if (!myRenderer.enabled)
		{
			foreach (MeshRenderer quad in GetComponentsInChildren<MeshRenderer>())
			{
				quad.enabled = false;
			}
		}
	}

	/// <summary>
	/// A GUI point (top-left origin, pixels) at the given distance in front of the GUI camera.
	/// </summary>
	private Vector3 GUIToWorldPoint(float x, float y, float depth)
	{
		return guiCamera.ScreenToWorldPoint(new Vector3(x, Screen.height - y, depth));
	}
}
