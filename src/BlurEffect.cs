/*
 * Blurs the camera image by shrinking the frame into a small texture, filtering it back and forth
 * between two temporaries with a four-tap cone whose spread widens each pass, and copying the last
 * result to the output. Start sets the pass count to zero. FixedUpdate then waits
 * wait_for_iterations seconds and adds one pass every iteration_speed seconds until
 * iterations_dest is reached, so the blur builds up gradually. Every instance shares one static
 * material, built lazily from blurShader.
 */
using System;
using UnityEngine;

[AddComponentMenu("Image Effects/Blur")]
[ExecuteInEditMode]
public class BlurEffect : MonoBehaviour
{
	public Shader blurShader;

	public int iterations_dest = 3;

	public float iteration_speed = 0.5f;

	public float wait_for_iterations = 2f;

	private float iteration_cnt;

	public int iterations = 3;

	public float blurSpread = 0.6f;

	/// <summary>
	/// Static, so all instances share the material built from whichever instance's blurShader
	/// reaches the getter first.
	/// </summary>
	private static Material m_Material = null;

	protected Material material
	{
		get
		{
			if (BlurEffect.m_Material == null)
			{
				BlurEffect.m_Material = new Material(this.blurShader);
				BlurEffect.m_Material.hideFlags = HideFlags.DontSave;
			}
			return BlurEffect.m_Material;
		}
	}

	protected void OnDisable()
	{
		if (BlurEffect.m_Material)
		{
			// Destroying the shared material makes the getter's null check true again, so the next
			// use rebuilds it.
			UnityEngine.Object.DestroyImmediate(BlurEffect.m_Material);
		}
	}

	protected void FixedUpdate()
	{
		if (this.wait_for_iterations < 0f)
		{
			if (this.iterations < this.iterations_dest)
			{
				this.iteration_cnt += 1f * Time.deltaTime;
				if (this.iteration_cnt > this.iteration_speed)
				{
					this.iterations++;
					this.iteration_cnt = 0f;
				}
			}
		}
		else
		{
			this.wait_for_iterations -= 1f * Time.deltaTime;
		}
	}

	protected void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			base.enabled = false;
		}
		else if (!this.blurShader || !this.material.shader.isSupported)
		{
			base.enabled = false;
		}
		else
		{
			this.iterations = 0;
		}
	}

	public void FourTapCone(RenderTexture source, RenderTexture dest, int iteration)
	{
		// The offset grows with the pass number: pass 0 samples at ±0.5, and pass 2 with
		// blurSpread 0.6 samples at ±1.7.
		float num = 0.5f + (float)iteration * this.blurSpread;
		Graphics.BlitMultiTap(source, dest, this.material, new Vector2[]
		{
			new Vector2(-num, -num),
			new Vector2(-num, num),
			new Vector2(num, num),
			new Vector2(num, -num)
		});
	}

	private void DownSample4x(RenderTexture source, RenderTexture dest)
	{
		float num = 1f;
		Graphics.BlitMultiTap(source, dest, this.material, new Vector2[]
		{
			new Vector2(-num, -num),
			new Vector2(-num, num),
			new Vector2(num, num),
			new Vector2(num, -num)
		});
	}

	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Both temporaries are a sixth of the source size, so 1920x1080 gives 320x180.
		RenderTexture temporary = RenderTexture.GetTemporary(source.width / 6, source.height / 6, 0);
		RenderTexture temporary2 = RenderTexture.GetTemporary(source.width / 6, source.height / 6, 0);
		temporary.filterMode = FilterMode.Point;
		temporary2.filterMode = FilterMode.Point;
		this.DownSample4x(source, temporary);
		// When flag is true the latest result is in temporary; with zero iterations the
		// downsampled image is copied straight out.
		bool flag = true;
		for (int i = 0; i < this.iterations; i++)
		{
			if (flag)
			{
				this.FourTapCone(temporary, temporary2, i);
			}
			else
			{
				this.FourTapCone(temporary2, temporary, i);
			}
			flag = !flag;
		}
		if (flag)
		{
			Graphics.Blit(temporary, destination);
		}
		else
		{
			Graphics.Blit(temporary2, destination);
		}
		RenderTexture.ReleaseTemporary(temporary);
		RenderTexture.ReleaseTemporary(temporary2);
	}
}
