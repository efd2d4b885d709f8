/*
 * Crops an image from one edge according to a scale value, shrinking its screen rect and its UV
 * rect together so the visible part is not stretched, as in a fill bar. The full screen rect is
 * kept in its own GUIRect and the full UV rect in a field. The setters and InitProfile recompute
 * the image from these two, and DeInit writes them back onto the image.
 */
using UnityEngine;

public class GUIScalableImage
{
	public enum ScaleType
	{
		None,//don't scale
		LeftToRight,
		RightToLeft,
		TopDown,
		BottomUp,
	}

	private IGUIImage image;
	private GUIRect screenRect;
	private Rect uvRect;
	
	private ScaleType scaleType;
	private float scale;
	/// <summary>
	/// Maps scale from 0..1 onto the fill fraction through Lerp; with the default 0..1 range, the
	/// fraction equals the scale.
	/// </summary>
	private Range scaleRange = new Range(0.0f, 1.0f);
	
	public GUIScalableImage(GUIPreset preset, IGUIImage image, ScaleType scaleType, float scale)
	{
		this.image = image;
		this.scaleType = scaleType;
		this.scale = scale;
		
		if(image != null)
		{
			// Copies the image's starting rect under a derived ID, so the full size survives later
			// cropping and is rescaled when the profile changes.
			this.screenRect = new GUIRect(preset, image.ID + "_base", image.PositionType, image.ScreenRect);
			this.uvRect = image.UVRect;

			Update();
		}
	}
	
	public GUIScalableImage(GUIPreset preset, IGUIImage image, ScaleType scaleType):this(preset, image, scaleType, 1.0f)
	{
	}
	
	public void DeInit()
	{
		image.ScreenRect = screenRect.Rect;
		image.UVRect = uvRect;
		
		image.DeInit();
	}
	
	public void InitProfile(GUIProfileManager profileManager)
	{
		if(screenRect != null)
		{
			screenRect.InitProfile(profileManager);
			
			Update();
		}
	}
	
	private void Update()
	{
		if(image == null)
			return;

		if(scaleType == ScaleType.None)
		{
			image.ScreenRect = screenRect.Rect;
			image.UVRect = uvRect;
		}
		else if(scaleType == ScaleType.LeftToRight)
		{
			Rect rect = screenRect.Rect;
			// The screen width is rounded to whole pixels but the UV width is not; for example,
			// width 200 at scale 0.333 gives 67 pixels.
			rect.width = Mathf.Round(rect.width * scaleRange.Lerp(scale));
			image.ScreenRect = rect;
			
			rect = uvRect;
			rect.width = rect.width * scaleRange.Lerp(scale);
			image.UVRect = rect;
		}
		else if(scaleType == ScaleType.RightToLeft)
		{
			Rect rect = screenRect.Rect;
			rect.width = Mathf.Round(rect.width * scaleRange.Lerp(scale));
			// Keeps the right edge fixed by placing x at the full rect's right edge minus the new
			// width.
			rect.x = screenRect.xMax - rect.width;
			image.ScreenRect = rect;
			
			rect = uvRect;
			rect.width = rect.width * scaleRange.Lerp(scale);
			rect.x = uvRect.xMax - rect.width;
			image.UVRect = rect;
		}
		else if(scaleType == ScaleType.TopDown)
		{
			Rect rect = screenRect.Rect;
			rect.height = Mathf.Round(rect.height * scaleRange.Lerp(scale));
			image.ScreenRect = rect;
			
			rect = uvRect;
			rect.height = rect.height * scaleRange.Lerp(scale);
			// The screen rect keeps its top edge while the UV rect keeps its yMax, which is the
			// top of the region in Unity's bottom-up UV space.
			rect.y = uvRect.yMax - rect.height;
			image.UVRect = rect;
		}
		else if(scaleType == ScaleType.BottomUp)
		{
			Rect rect = screenRect.Rect;
			rect.height = Mathf.Round(rect.height * scaleRange.Lerp(scale));
			rect.y = screenRect.yMax - rect.height;
			image.ScreenRect = rect;
			
			rect = uvRect;
			rect.height = rect.height * scaleRange.Lerp(scale);
			image.UVRect = rect;
		}
		else
			Debug.Log("GUIScalableItem.Update: unknown ScaleType: " + scaleType);

	}
	
	public IGUIImage Image
	{
		get { return image; }
	}
	
	public IGUISprite Sprite
	{
		get { return image.Sprite; }
		set
		{
			image.Sprite.UVRect = uvRect;//restore full rect of the old sprite
			image.Sprite = value;
			uvRect = value.UVRect;//set uvRect on new sprite

			Update();
		}
	}

	public Range ScaleRange
	{
		get { return scaleRange; }
		set
		{
			scaleRange = value;
			Update();
		}
	}
	
	public ScaleType Type
	{
		get { return scaleType; }
		set
		{
			if(scaleType == value)
				return;

			scaleType = value;

			Update();
		}
	}
	
	public float Scale
	{
		get { return scale; }
		set
		{
			// Clamped before the equality check, so the comparison uses the value that would be
			// stored; out-of-range input such as 1.5 becomes 1.
			value = Mathf.Clamp01(value);
			
			if(scale == value)
				return;

			scale = value;

			Update();
		}
	}

	public Rect ScreenRect
	{
		get { return screenRect.Rect; }
		set
		{
			screenRect.Rect = value;
			
			Update();
		}
	}
}
