/*
 * Turns its object into a white 100×100 drawing surface using the Diffuse shader. During a mouse
 * drag, it paints a black pixel wherever a raycast hits a textured collider.
 */
using UnityEngine;

public class Creator_ : MonoBehaviour 
{
	int texX = 100;
	int texY = 100;

	void Start () 
	{
		Input.multiTouchEnabled = false;

		Shader shader = Shader.Find("Diffuse");
		Texture2D tex = new Texture2D (texX, texY);

		for (int y = 0; y < texY; y++)
			for (int x = 0; x < this.texX; x++)
				tex.SetPixel (x, y, Color.white);

		this.gameObject.GetComponent<Renderer>().material = new Material (shader);
		Material mat = this.gameObject.GetComponent<Renderer>().sharedMaterial;
		mat.color = Color.white;
		mat. mainTexture = tex;
		tex.Apply ();
	}
	void OnMouseDrag () 
	{
		Ray R = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;

		
		if (Physics.Raycast(R,out hitInfo)) 
		{
			Renderer rend = hitInfo.collider.renderer;
			Texture2D tex = (Texture2D) rend.sharedMaterial.mainTexture;
			
			Vector2 pixelUV = hitInfo.textureCoord;
			// Texture coordinates run from 0 to 1, so scaling them gives a pixel index; for
			// example, u 0.5 on the 100-pixel texture gives column 50.
			pixelUV.x *= tex.width;
			pixelUV.y *= tex.height;

			tex.SetPixel ((int) pixelUV.x, (int) pixelUV.y, Color.black);
			tex.Apply ();
		}
	}
}
