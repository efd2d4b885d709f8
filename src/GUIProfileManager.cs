/*
 * Chooses a device profile once, in the constructor, from the platform and screen size, and fixes
 * the screen dimensions and font scale that every later call uses. Layout authored at one of three
 * default resolutions is mapped onto this screen: GetCurrentProfileScale multiplies the profile's
 * density factor by a per-authoring-resolution factor. UpdateWithProfile uses that scale with an
 * anchoring rule, taken from a per-profile override or the rect's own, to rewrite a GUIRect's
 * screen rectangle. The Resize and font helpers apply the same factors to loose sizes and styles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIProfileManager
{
	private GUIProfileID currentProfile;
	private readonly int screenWidth;
	private readonly int screenHeight;
	private readonly int screenHalfWidth;
	private readonly int screenHalfHeight;
	private readonly float fontScale;
	/// <summary>
	/// Authoring resolutions; only these three IDs are keys, so any lookup here by another ID
	/// throws KeyNotFoundException.
	/// </summary>
	private Dictionary<GUIProfileID, GUIResolution> defaultResolutions = new Dictionary<GUIProfileID, GUIResolution>();
	
	public GUIProfileManager()
	{
		defaultResolutions.Add(GUIProfileID.iPhone, new GUIResolution(480, 320));
		defaultResolutions.Add(GUIProfileID.iPhone4G, new GUIResolution(960, 640));
		defaultResolutions.Add(GUIProfileID.iPad, new GUIResolution(1024, 768));
		
		// Here the profile comes from the smaller of the two axis ratios against 480x320, and the
		// real screen size is kept. A 1280x720 screen gives min(2.67, 2.25) = 2.25, so Android2.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
		{
			GUIResolution res = defaultResolutions[GUIProfileID.iPhone];
			float r = Mathf.Min((float)Screen.width / (float)res.Width, (float)Screen.height / (float)res.Height);
			
			if (r >= 4.0f)
			{
				currentProfile = GUIProfileID.Android4;
			}
			else if (r >= 3.0f)
			{
				currentProfile = GUIProfileID.Android3;
			}
			else if (r >= 2.0f)
			{
				currentProfile = GUIProfileID.Android2;
			}
			else if (r >= 1.5f)
			{
				currentProfile = GUIProfileID.Android15;
			}
			else
			{
				currentProfile = GUIProfileID.iPhone;
			}
			
			screenWidth = Screen.width;
			screenHeight = Screen.height;
		}
		else
		{	
			// Other platforms match the width in either orientation against fixed sizes and snap
			// the stored size to landscape, so a 768-wide screen is stored as 1024x768.
			if (Screen.width == 1024 || Screen.width == 768)
			{	
				if (SystemInfo.deviceModel.Contains("2,"))
				{
					currentProfile = GUIProfileID.iPadMini;
				}
				else
				{
					currentProfile = GUIProfileID.iPad;
				}
				
				screenWidth = 1024;
				screenHeight = 768;
			}
			else if (Screen.width == 2048 || Screen.width == 1536)
			{
				currentProfile = GUIProfileID.iPad3;
				screenWidth = 2048;
				screenHeight = 1536;
			}
			else if (Screen.width == 1136 || Screen.width == 960 || Screen.width == 640)
			{
				// A 640 width fits either phone size, so the height decides: 640x1136 becomes
				// iPhone5G at 1136x640, and 640x960 becomes iPhone4G at 960x640.
				if (Screen.width == 1136 || Screen.height == 1136)
				{
					currentProfile = GUIProfileID.iPhone5G;
					screenWidth = 1136;
				}
				else
				{
					currentProfile = GUIProfileID.iPhone4G;
					screenWidth = 960;
				}
	
				screenHeight = 640;
			}
			else
			{
				// Any unmatched width falls back to the 480x320 iPhone profile, whatever the real
				// screen size.
				currentProfile = GUIProfileID.iPhone;
				screenWidth = 480;
				screenHeight = 320;
			}
		}
		
		// Font scale equals the density multiplier that GetCurrentProfileScale applies for the
		// same profile, or 1.0 for any other profile.
		if (currentProfile == GUIProfileID.iPad3 || currentProfile == GUIProfileID.Android4)
		{
			fontScale = 4.0f;
		}
		else if (currentProfile == GUIProfileID.Android3)
		{
			fontScale = 3.0f;
		}
		else if (currentProfile == GUIProfileID.iPad || currentProfile == GUIProfileID.iPadMini ||
				 currentProfile == GUIProfileID.iPhone4G || currentProfile == GUIProfileID.iPhone5G || currentProfile == GUIProfileID.Android2)
		{
			fontScale = 2.0f;
		}
		else if (currentProfile == GUIProfileID.Android15)
		{
			fontScale = 1.5f;
		}
		else
		{
			fontScale = 1.0f;
		}
		
		// Integer division, so an odd width such as 1023 halves to 511.
		screenHalfWidth = screenWidth / 2;
		screenHalfHeight = screenHeight / 2;
	}
	
	/// <summary>
	/// True only when the stored, snapped screen size equals the given authoring resolution
	/// exactly.
	/// </summary>
	public bool IsCurrentResolutionDefault(GUIProfileID defaultResolutionType)
	{
		GUIResolution res = defaultResolutions[defaultResolutionType];
		return res.Width == screenWidth && res.Height == screenHeight;
	}
	
	public bool IsIPhone
	{
		get
		{
			return true;
		}
	}
	
	public bool IsIPad
	{
		get
		{
			return false;
		}
	}
	
	public GUIProfileID CurrentProfile
	{
		get { return currentProfile; }
	}
	
	/// <summary>
	/// Halves content authored at iPad or iPhone4G size and leaves any other authoring resolution
	/// at 1.0.
	/// </summary>
	private float GetDefaultScaleFactor(GUIProfileID defaultResolutionType)
	{
		if (defaultResolutionType == GUIProfileID.iPad)
		{
			return 0.5f;
		}
		else if (defaultResolutionType == GUIProfileID.iPhone4G)
		{
			return 0.5f;
		}
		
		return 1.0f;
	}
	
	/// <summary>
	/// The result is the profile's multiplier times the authoring factor: iPhone4G with
	/// iPhone-authored content gives 2 x 1 = 2, with iPhone4G-authored content 2 x 0.5 = 1, and
	/// iPad3 with iPad-authored content 4 x 0.5 = 2. iPhone and any unlisted profile use a
	/// multiplier of 1.
	/// </summary>
	public float GetCurrentProfileScale(GUIProfileID defaultResolutionType)
	{
		if (currentProfile == GUIProfileID.iPhone4G)
		{
			return 2.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.iPhone5G)
		{
			return 2.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.iPad)
		{
			return 2.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.iPadMini)
		{
			return 2.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.iPad3)
		{
			return 4.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.Android15)
		{
			return 1.5f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.Android2)
		{
			return 2.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.Android3)
		{
			return 3.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		else if (currentProfile == GUIProfileID.Android4)
		{
			return 4.0f * GetDefaultScaleFactor(defaultResolutionType);
		}
		
		return 1.0f * GetDefaultScaleFactor(defaultResolutionType);
	}
	
	public int ScreenRatio
	{
		get
		{
			if (currentProfile == GUIProfileID.iPad || currentProfile == GUIProfileID.iPad3 || currentProfile == GUIProfileID.iPadMini)
			{
				return 43;
			}
			
			return 32;
		}
	}
	
	public int ScreenWidth
	{
		get { return screenWidth; }
	}
	
	public int ScreenHeight
	{
		get { return screenHeight; }
	}
	
	public Vector2 ScreenSize
	{
		get { return new Vector2((float)screenWidth, (float)screenHeight); }
	}
	
	public int ScreenHalfWidth
	{
		get { return screenHalfWidth; }
	}
	
	public int ScreenHalfHeight
	{
		get { return screenHalfHeight; }
	}
	
	public Vector2 ScreenHalfSize
	{
		get { return new Vector2((float)screenHalfWidth, (float)screenHalfHeight); }
	}
	
	public float GetFontScale(GUIProfileID defaultResolutionType)
	{
		return fontScale * GetDefaultScaleFactor(defaultResolutionType);
	}
	
	private float LeftX(Rect screenRect, float scale, GUIResolution defRes)
	{
		return screenRect.x * scale;
	}
	
	private float CenterX(Rect screenRect, float scale, GUIResolution defRes)
	{
		return (screenRect.x + screenRect.width * 0.5f) * defRes.GetWidthRatio(screenWidth) - screenRect.width * scale * 0.5f;
	}
	
	private float RightX(Rect screenRect, float scale, GUIResolution defRes)
	{
		// Keeps the authored distance from the right edge, scaled: a 480-wide layout with x = 400
		// at scale 2 on a 960 screen lands at 960 - 80 x 2 = 800.
		return screenWidth - (defRes.Width - screenRect.x) * scale;
	}
	
	private float TopY(Rect screenRect, float scale, GUIResolution defRes)
	{
		return screenRect.y * scale;
	}
	
	private float CenterY(Rect screenRect, float scale, GUIResolution defRes)
	{
		return (screenRect.y + screenRect.height * 0.5f) * defRes.GetHeightRatio(screenHeight) - screenRect.height * scale * 0.5f;
	}
	
	private float BottomY(Rect screenRect, float scale, GUIResolution defRes)
	{
		// Same rule as RightX for the bottom edge, measured from the authored top-left y.
		return screenHeight - (defRes.Height - screenRect.y) * scale;
	}
	
	private float CenterNoScaleX(Rect screenRect, GUIResolution defRes)
	{
		// Keeps the authored offset from the authoring centre unscaled and re-centres it on the
		// screen.
		return screenRect.x - defRes.HalfWidth + screenHalfWidth;
	}
	
	private float CenterNoScaleY(Rect screenRect, GUIResolution defRes)
	{
		return screenRect.y - defRes.HalfHeight + screenHalfHeight;
	}
	
	private float CenterScaleX(Rect screenRect, float scale, GUIResolution defRes)
	{
		// Scales the offset from the authoring centre around the screen centre: x = 200 on a 480
		// layout (centre 240) at scale 2 with screen half-width 568 gives -40 x 2 + 568 = 488.
		return (screenRect.x - defRes.HalfWidth) * scale + screenHalfWidth;
	}
	
	private float CenterScaleY(Rect screenRect, float scale, GUIResolution defRes)
	{
		return (screenRect.y - defRes.HalfHeight) * scale + screenHalfHeight;
	}
	
	public GUIProfile GetCurrentProfile(GUIProfiles profiles)
	{
		return profiles[currentProfile];
	}
	
	/// <summary>
	/// The indexer returns null when no profile matches, and the rect then keeps its own position
	/// type.
	/// </summary>
	public void UpdateWithProfile(GUIRect rect, GUIProfiles profiles)
	{
		UpdateWithProfile(rect, profiles[currentProfile]);
	}
	
	public void UpdateWithProfile(GUIRect rect, GUIProfile profile)
	{
		GUIPositionType positionType = rect.PositionType;
		// The scale depends on the resolution the rect was authored for, not only on the device.
		float scale = GetCurrentProfileScale(rect.DefaultResolutionType);
		
		if (profile != null)
		{
			// Custom copies the profile's rectangle as absolute screen coordinates, with no
			// scaling.
			if (profile.positionType == GUIPositionType.Custom)
			{
				rect.ScreenRect = profile.screenRect;
				return;
			}
			
			positionType = profile.positionType;
		}
		
		// Each call reads the current ScreenRect as authored coordinates and replaces it, so
		// calling again on the same rect scales the result a second time.
		Rect tmp = rect.ScreenRect;
		float w = tmp.width * scale;
		float h = tmp.height * scale;
		GUIResolution defRes = defaultResolutions[rect.DefaultResolutionType];
		
		// A position type matched by none of these branches leaves the rect unchanged.
		if (positionType == GUIPositionType.TopLeft)
		{
			rect.ScreenRect = new Rect(LeftX(tmp, scale, defRes),
				                        TopY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.TopCenter)
		{
			rect.ScreenRect = new Rect(CenterScaleX(tmp, scale, defRes),
				                        TopY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.TopRight)
		{
			rect.ScreenRect = new Rect(RightX(tmp, scale, defRes),
				                        TopY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.MiddleLeft)
		{
			rect.ScreenRect = new Rect(LeftX(tmp, scale, defRes),
				                        CenterScaleY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.MiddleCenter)
		{
			rect.ScreenRect = new Rect(CenterScaleX(tmp, scale, defRes),
				                        CenterScaleY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.MiddleRight)
		{
			rect.ScreenRect = new Rect(RightX(tmp, scale, defRes),
				                        CenterScaleY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.BottomLeft)
		{
			rect.ScreenRect = new Rect(LeftX(tmp, scale, defRes),
				                        BottomY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.BottomCenter)
		{
			rect.ScreenRect = new Rect(CenterScaleX(tmp, scale, defRes),
				                        BottomY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.BottomRight)
		{
			rect.ScreenRect = new Rect(RightX(tmp, scale, defRes),
				                        BottomY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.CenterNoScale)
		{
			// Size stays as authored; only the position is re-centred.
			rect.ScreenRect = new Rect(CenterNoScaleX(tmp, defRes),
				                        CenterNoScaleY(tmp, defRes),
				                        tmp.width, tmp.height);
		}
		else if (positionType == GUIPositionType.CenterScale)
		{
			rect.ScreenRect = new Rect(CenterScaleX(tmp, scale, defRes),
				                        CenterScaleY(tmp, scale, defRes),
				                        w, h);
		}
		else if (positionType == GUIPositionType.CenterScreenScale)
		{
			// Stretches each axis by the screen-to-authoring ratio instead of the profile scale:
			// iPhone4G-authored content (960x640) on a 1136x640 screen uses about 1.18 across and
			// 1 down.
			float wRatio = defRes.GetWidthRatio(screenWidth);
			float hRatio = defRes.GetHeightRatio(screenHeight);
		
			rect.ScreenRect = new Rect(CenterScaleX(tmp, wRatio, defRes),
				                        CenterScaleY(tmp, hRatio, defRes),
				                        tmp.width * wRatio, tmp.height * hRatio);
		}
		else if (positionType == GUIPositionType.LeftBorder)
		{
			// Border types span the whole screen along one axis and keep only the scaled thickness
			// from the authored rect.
			rect.ScreenRect = new Rect(0.0f, 0.0f, w, screenHeight);
		}
		else if (positionType == GUIPositionType.RightBorder)
		{
			rect.ScreenRect = new Rect(screenWidth - w, 0.0f, w, screenHeight);
		}
		else if (positionType == GUIPositionType.TopBorder)
		{
			rect.ScreenRect = new Rect(0.0f, 0.0f, screenWidth, h);
		}
		else if (positionType == GUIPositionType.BottomBorder)
		{
			rect.ScreenRect = new Rect(0.0f, screenHeight - h, screenWidth, h);
		}
		else if (positionType == GUIPositionType.CenterScreenWidth)
		{
			// Full screen width, with the vertical position centred and scaled as in CenterScale.
			rect.ScreenRect = new Rect(0.0f, CenterScaleY(tmp, scale, defRes),
				                        screenWidth, h);
		}
		else if (positionType == GUIPositionType.CenterScreenHeight)
		{
			rect.ScreenRect = new Rect(CenterScaleX(tmp, scale, defRes), 0.0f,
				                        w, screenHeight);
		}
	}
	/// <summary>
	/// The Resize helpers apply the same scale as rects authored at the given resolution, so loose
	/// sizes match the layout.
	/// </summary>
	public float ResizeWidth(float width, GUIProfileID defaultResolutionType)
	{
		return width * GetCurrentProfileScale(defaultResolutionType);
	}
	
	public void ResizeWidth(ref float width, GUIProfileID defaultResolutionType)
	{
		width = width * GetCurrentProfileScale(defaultResolutionType);
	}
	
	public float ResizeHeight(float height, GUIProfileID defaultResolutionType)
	{
		return height * GetCurrentProfileScale(defaultResolutionType);
	}
	
	public void ResizeHeight(ref float height, GUIProfileID defaultResolutionType)
	{
		height = height * GetCurrentProfileScale(defaultResolutionType);
	}
	
	public Vector2 Resize(Vector2 size, GUIProfileID defaultResolutionType)
	{
		float scale = GetCurrentProfileScale(defaultResolutionType);
		return new Vector2(size.x * scale, size.y * scale);
	}
	
	public void Resize(ref Vector2 size, GUIProfileID defaultResolutionType)
	{
		float scale = GetCurrentProfileScale(defaultResolutionType);
		size.x *= scale;
		size.y *= scale;
	}
	
	/// <summary>
	/// Uses fontScale directly, without the authoring factor that GetFontScale adds. At 1.0 the
	/// style keeps its font; otherwise the first custom font whose base font matches is swapped for
	/// its scaled variant, and an unmatched font is left alone.
	/// </summary>
	public void UpdateStyle(GUIStyle style, UnityFont[] customFonts)
	{
		if (fontScale == 1)
		{
			return;
		}
		
		foreach (UnityFont customFont in customFonts)
		{
			if (customFont.font == style.font)
			{
				style.font = customFont.Get(fontScale);
				return;
			}
		}
	}
}
