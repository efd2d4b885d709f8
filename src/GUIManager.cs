/*
 * Hosts the GUI. It owns the texture atlas and one sprite manager per texture, and keeps the lists
 * of GUI presets, touch listeners, key listeners and OnGUI items. Start registers it with the
 * input manager, and its touch methods pass each touch on to the touch listeners; Start then
 * rescales the fonts of the custom styles. The profile manager, fade plane and fade effect are
 * built lazily on first access. The static helpers load assets from fixed folders under Resources.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Holds one font per display scale. Serializable lets Unity show and save these entries inside the
/// unityFonts array.
/// </summary>
[System.Serializable]
public class UnityFont
{
    public Font font;
    public Font font2x; //for iPhone4
	public Font font15x; //for iPhone5

    public UnityFont() { }

    /// <summary>
    /// Compares scale by exact equality, so only 2.0 and 1.5 pick the larger fonts. Any other
    /// value, 1.75 for example, returns the base font, and an unassigned slot returns null.
    /// </summary>
    public Font Get(float scale)
    {
        // scale can be 1, 1.5, or 2
        if (scale == 2.0f)
        {
            return font2x;
        }
		if (scale == 1.5f)
		{
			return font15x;
		}

        return font;
    }
}

public class GUIManager : MonoBehaviour, ICameraEffectsOwner, ITouchListener
{
	public Camera guiCamera;

	private Transform myTransform;

    private GUIProfileManager profileManager;

    private bool sortOnGUIItems = false;

    public Shader fadeShader;
    private CameraEffectPlane fadePlane = null;
    private CameraFade fadeEffect = null;

    public Shader guiShader;
    private GUIAtlas atlas = new GUIAtlas ();
    private Dictionary<string, GUISpriteSManager> spriteManagers = new Dictionary<string, GUISpriteSManager> ();

    private List<GUIPreset> guiPresets = new List<GUIPreset>();

    public UnityFont[] unityFonts = new UnityFont[0];
    public GUIStyle[] customStyles = new GUIStyle[0];

    private List<GUIPreset> touchListeners = new List<GUIPreset>();
    private List<GUIPreset> keyListeners = new List<GUIPreset>();
    private List<IOnGUIItem> onGUIItems = new List<IOnGUIItem> ();
    private OnGUIItemSorter onGUIItemsSorter = new OnGUIItemSorter ();

    void Awake()
    {
        // Caches the transform for Position, and falls back to the main camera when no GUI camera
        // was set.
        myTransform = transform;
        if (guiCamera == null)
        {
            guiCamera = Camera.main;
        }
    }

	// Use this for initialization
	void Start ()
    {
        GameManager.InputManager.Register(this);
        InitializeCustomStyles();
    }

    public GUIAtlas Atlas
    {
        get
        {
            return atlas;
        }
    }
    
    GUISpriteSManager CreateSpriteManager (string textureName, int renderQueue, bool isFont)
    {
        // Each sprite manager gets its own GameObject named after the texture, for example
        // sm_shop. The texture comes from atlas.Get, so the atlas name remapping, the old-device
        // variant and the atlas's current session all apply.
        GameObject obj = new GameObject ("sm_" + textureName);
        GUISpriteSManager res = obj.AddComponent (typeof (GUISpriteSManager)) as GUISpriteSManager;

        res.Init (this, atlas.Get (textureName), guiCamera, renderQueue, isFont);
        
        return res;
    }

    public GUISpriteSManager GetSpriteManager(string textureName, int renderQueue)
    {
        // Managers are cached by texture name alone, so renderQueue only matters on the first
        // call; a later call with another queue gets the existing manager.
        if (spriteManagers.ContainsKey(textureName))
        {
            return spriteManagers[textureName];
        }

        // Any texture name containing "font" creates the manager in font mode.
        GUISpriteSManager res = CreateSpriteManager(textureName, renderQueue, textureName.Contains ("font"));
        spriteManagers[textureName] = res;

        return res;
    }

    public GUIProfileManager ProfileManager
    {
        get
        {
            if (profileManager == null)
            {
                profileManager = new GUIProfileManager();
            }

            return profileManager;
        }
    }

    // forced because Unity does not scale font styles
    // defined in the custom theme other than default.
    private void InitializeCustomStyles()
    {
        // A font scale of exactly 1 for the iPhone profile leaves the styles untouched. Otherwise
        // every custom style is updated once, from Start.
        if (ProfileManager.GetFontScale(GUIProfileID.iPhone) == 1.0f)
        {
            return;
        }

        GUIProfileManager profiles = ProfileManager;

        foreach (GUIStyle st in customStyles)
        {
            profiles.UpdateStyle(st, unityFonts);
        }
    }

    /// <summary>
    /// Linear scan that returns the first style whose name matches, or null.
    /// </summary>
    public GUIStyle GetCustomStyle(string name)
    {
        foreach (GUIStyle st in customStyles)
        {
            if (st.name == name)
            {
                return st;
            }
        }

        return null;
    }
    
    public void AddGUIPreset(GUIPreset gui)
    {
        // There is no duplicate check, so adding the same preset twice lists it twice and calls
        // Init twice. Init runs after the preset is already in the list.
        guiPresets.Add(gui);
        gui.Init();
    }

    public void RemoveGUIPreset(GUIPreset gui)
    {
        // DeInit runs only for a preset that was added, and Remove drops only its first entry.
        if (guiPresets.Contains(gui))
        {
            gui.DeInit();
            guiPresets.Remove(gui);
        }
    }

    public void AddTouchListener(GUIPreset gui)
    {
        // Duplicates are ignored, so a preset gets each touch at most once. The key listener list
        // follows the same rule.
        if (!touchListeners.Contains(gui))
        {
            touchListeners.Add(gui);
        }
    }

    public void RemoveTouchListener(GUIPreset gui)
    {
        if (touchListeners.Contains(gui))
        {
            touchListeners.Remove(gui);
        }
    }

    public void AddKeyListener(GUIPreset gui)
    {
        if (!keyListeners.Contains(gui))
        {
            keyListeners.Add(gui);
        }
    }

    public void RemoveKeyListener(GUIPreset gui)
    {
        if (keyListeners.Contains(gui))
        {
            keyListeners.Remove(gui);
        }
    }
    
	public UnityEngine.Camera GUICamera
	{
		get { return guiCamera; }
	}

		
    public bool BeginTouch(MyTouch touch)
    {
        // Presets are asked in the order they were added. The first one that returns true claims
        // the touch, and later ones are not asked.
        foreach (GUIPreset gui in touchListeners)
        {
            if (gui.ProcessTouch(touch))
            {
                return true;
            }
        }

        return false; // continue processing
    }

    public void ContinueTouch(MyTouch touch)
    {
        // Unlike BeginTouch, every touch listener gets moves and ends whatever it returns,
        // including presets that did not claim the touch.
        foreach (GUIPreset gui in touchListeners)
        {
            gui.ProcessTouch(touch);
        }
    }

    public void EndTouch(MyTouch touch)
    {
        foreach (GUIPreset gui in touchListeners)
        {
            gui.ProcessTouch(touch);
        }
    }

    public ListenerPriority Priority
    {
        get
        {
            return ListenerPriority.Normal;
        }
    }

    public void AddOnGUIItem (IOnGUIItem item)
    {
        // Duplicates are ignored. A new item only marks the list for sorting, and the sort happens
        // on the next draw.
        if (onGUIItems.Contains (item))
        {
            return;
        }

        onGUIItems.Add (item);
        this.sortOnGUIItems = true;
    }

    public void RemoveOnGUIItem (IOnGUIItem item)
    {
        // Removal keeps the remaining items in order, so no re-sort is flagged.
        if (onGUIItems.Contains (item))
        {
            onGUIItems.Remove (item);
        }
    }

    public void SortOnGUIItems ()
    {
        // Only sets the flag; the sort itself runs at the next DrawOnGUIItems.
        sortOnGUIItems = true;
    }

    private void DrawOnGUIItems ()
    {
        if (sortOnGUIItems)
        {
            sortOnGUIItems = false;
            // A stable sort by DrawLayer keeps insertion order among items on the same layer.
            // Lower layers come first, so higher layers are drawn after them.
            Helpers.StableSort<IOnGUIItem> (onGUIItems, onGUIItemsSorter);
        }

        foreach (IOnGUIItem item in onGUIItems)
        {
            item.DrawOnGUI ();
        }
    }

    public CameraEffectPlane Plane
    {
        get
        {
            if (fadePlane == null)
            {
                // Built once, on first access, against Camera.main rather than guiCamera.
                fadePlane = new CameraEffectPlane(UnityEngine.Camera.main, fadeShader, 3.1f, 3001);
            }
            return fadePlane;
        }
    }

    public MonoBehaviour CameraMonoBehaviour
    {
        get
        {
            return this;
        }
    }

    public Vector3 Position
    {
        get
        {
            return myTransform.position;
        }
        set
        {
            myTransform.position = value;
        }
    }

    public CameraFade Fade
    {
        get
        {
            if (fadeEffect == null)
            {
                fadeEffect = new CameraFade(this);
            }
            return fadeEffect;
        }
    }



    #region Static members

    public static Texture LoadTexture(string filename)
    {
        // Paths are relative to a Resources folder. A missing asset gives null, and an asset of
        // another type makes the cast throw.
        return (Texture)Resources.Load("gui/textures/" + filename);
    }

    public static TextAsset LoadConfigData(string filename)
    {
        return (TextAsset)Resources.Load("gui/configs/" + filename);
    }

    public static TextAsset LoadPresetData(string filename)
    {
        return (TextAsset)Resources.Load("gui/presets/" + filename);
    }

    public static TextAsset LoadFontData(string filename)
    {
        return (TextAsset)Resources.Load("gui/fonts/" + filename);
    }

    #endregion
}
