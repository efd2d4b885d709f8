/*
 * Orders sprites by draw layer and mirrors each sprite as a single-quad mesh on its own child
 * GameObject. GUISpriteSMesh setters only store new values and raise dirty flags. Update uploads
 * whichever vertices, UVs, colours and enabled state changed, so changes reach the screen only
 * after Update runs. The quad's top-left corner is the transform position, and the mesh stores
 * only its size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUISpriteSDrawLayerComparer : IComparer<GUISpriteS>
{
	/// <summary>
	/// Ascending by DrawLayer; equal layers compare as 0, which leaves their relative order to the
	/// sort that uses this comparer.
	/// </summary>
	public int Compare(GUISpriteS a, GUISpriteS b)
	{
		if (a.DrawLayer > b.DrawLayer)
		{
			return 1;
		}
		else if (a.DrawLayer < b.DrawLayer)
		{
			return -1;
		}
		
		return 0;
	}
}

public class GUISpriteSMesh
{
	// sprite
	private Transform myTransform;
	
	// basic
	private Mesh myMesh;
	private Renderer myRenderer;
	
	// variables
	private Vector2 size;
	private Rect uvRect;
	private Color color;
	
	// flags
	private bool vertsChanged;
	private bool uvChanged;
	private bool colorChanged;
	private bool enabled;
	private bool enabledChanged = true;
	
	public GUISpriteSMesh(string name, Material material, Transform parent, Quaternion localRotation, Vector3 normal)
	{
		GameObject go = new GameObject(name);
		
		myTransform = go.transform;
		myTransform.parent = parent;
		myTransform.localRotation = localRotation;
		
		MeshFilter filter = go.AddComponent<MeshFilter>();
		myRenderer = go.AddComponent<MeshRenderer>();
		
		myRenderer.castShadows = false;
		myRenderer.receiveShadows = false;
		
		myRenderer.renderer.material = material;
		
		myMesh = filter.mesh;
		
		size = Vector2.zero;
		color = Color.white;
		
		// Vertices go in before normals and triangles, so those four-element arrays and indices
		// refer to existing vertices.
		UpdateVerts();
		UpdateColor();
		UpdateUV();
		
		Vector3[] normals = new Vector3[4];
		
		for (int i = 0; i < 4; i++)
		{
			normals[i] = normal;
		}
		
		myMesh.normals = normals;
		
		// Two triangles, 0-3-1 and 3-2-1, over the corners top-left (0), bottom-left (1),
		// bottom-right (2) and top-right (3).
		int[] triangles = new int[6];
		
		triangles[0] = 0;
		triangles[1] = 3;
		triangles[2] = 1;
		triangles[3] = 3;
		triangles[4] = 2;
		triangles[5] = 1;
		
		myMesh.triangles = triangles;
	}

	public void Init(GUISpriteS sprite)
	{
		ID = sprite.ID;
		SetVerts(sprite.v1, sprite.v2, sprite.v3, sprite.v4);
		
		if (sprite.IsBounded)
		{
			UVRect = sprite.BoundedUVRect;
		}
		else
		{
			UVRect = sprite.UVRect;
		}
		
		Color = sprite.Color;
		
		Enabled = sprite.Enabled;
	}
	
	/// <summary>
	/// v1 is taken as the top-left corner, and size is measured along the transform's own right and
	/// up axes. With no rotation, v1 (0,10), v2 (0,0) and v3 (20,0) give a 20 by 10 quad.
	/// </summary>
	public void SetVerts(Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4)
	{
		myTransform.position = v1;
		
		size.x = Vector3.Dot(myTransform.right, v3 - v2);
		size.y = Vector3.Dot(myTransform.up, v1 - v2);
		
		vertsChanged = true;
	}

	private void UpdateVerts()
	{
		Vector3[] vertices = new Vector3[4];
		
		vertices[0] = Vector3.zero;
		vertices[1] = Vector3.zero - Vector3.up * size.y;
		vertices[2] = Vector3.zero - Vector3.up * size.y + Vector3.right * size.x;
		vertices[3] = Vector3.zero + Vector3.right * size.x;
		
		myMesh.vertices = vertices;
		myMesh.RecalculateBounds();
		
		vertsChanged = false;
	}
	
	public Rect UVRect
	{
		get { return uvRect; }
		set
		{
			if (uvRect.x == value.x && uvRect.y == value.y && uvRect.width == value.width && uvRect.height == value.height)
			{
				return;
			}
			
			uvRect = value;
			uvChanged = true;
		}
	}

	private void UpdateUV()
	{
		Vector2[] uv = new Vector2[4];
		
		// The top-left vertex takes the top edge of the UV rect, y + height.
		uv[0] = new Vector2(uvRect.x, uvRect.y + uvRect.height);
		uv[1] = new Vector2(uvRect.x, uvRect.y);
		uv[2] = new Vector2(uvRect.x + uvRect.width, uvRect.y);
		uv[3] = new Vector2(uvRect.x + uvRect.width, uvRect.y + uvRect.height);
		
		myMesh.uv = uv;
		
		uvChanged = false;
	}
	
	public Color Color
	{
		get { return color; }
		set
		{
			if (color == value)
			{
				return;
			}
			
			color = value;
			colorChanged = true;
		}
	}
	
	private void UpdateColor()
	{
		Color[] colors = new Color[4];
		
		for (int i = 0; i < 4; i++)
		{
			colors[i] = color;
		}
		
		myMesh.colors = colors;
		
		colorChanged = false;
	}
	
	public void Update()
	{
		if (vertsChanged)
		{
			UpdateVerts();
		}
		
		if (uvChanged)
		{
			UpdateUV();
		}
		
		if (colorChanged)
		{
			UpdateColor();
		}
		
		// enabledChanged starts true, so the first Update applies the renderer's enabled state.
		if (enabledChanged)
		{
			myRenderer.enabled = enabled;
		}
	}
	
	public string ID
	{
		get { return myTransform.name; }
		set { myTransform.name = value; }
	}
	
	public bool Enabled
	{
		get { return enabled; }
		set
		{
			enabled = value;
			enabledChanged = true;
		}
	}
}
