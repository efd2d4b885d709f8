/*
 * Shows markers for world objects that are outside the camera view. GUIScriptRadar clones an item
 * or enemy template image for each tracked Transform and wraps the clone in a GUIRadarItem. A
 * coroutine started in Init updates every item each 0.05 seconds: it hides markers whose object is
 * in view and moves the others to a screen position from the camera script. Items whose Transform
 * is gone are deinitialised and removed, and the script-wide Enabled flag is pushed to every item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIRadarItem {
	
	private GUIPreset preset;
	private IGUIImage image;
	private Transform transform;
	private CameraControl cameraScript;
	private Vector2 screenSize;
	private bool enabled = true;
	
	public GUIRadarItem(GUIPreset preset, IGUIImage image, Transform transform) {
		this.preset = preset;
		this.image = image;
		this.transform = transform;
		this.cameraScript = GameManager.CameraScript;
		// The marker size is subtracted once here, so later changes of screen or image size are
		// not picked up.
		this.screenSize.x = preset.Parent.ProfileManager.ScreenWidth - image.ScreenRect.width;
		this.screenSize.y = preset.Parent.ProfileManager.ScreenHeight - image.ScreenRect.height;
	}
	
	public void DeInit() {
		preset.Remove(image);
		image.DeInit();
	}
	
	private bool UpdatePosition() {
		Vector3 position = transform.position;
		// An object in view needs no marker, so returning false here hides the image through
		// Update.
		if (cameraScript.IsInFrustum(position, 0)) {
			return false;
		}
		
		position = cameraScript.GetScreenPosition(position, screenSize.x, screenSize.y);
		Rect rect = image.ScreenRect;
		rect.x = position.x;
		rect.y = position.y;
		image.ScreenRect = rect;
		return true;
	}

	public bool Update() {
		// A null transform, which includes a destroyed Unity object, tells the owner to deinit and
		// drop this item.
		if (transform == null) {
			return false;
		}
		// A disabled item keeps its marker hidden but still reports itself alive, so the owner
		// keeps it.
		if (!enabled) {
			image.GameplayEnabled = false;
			return true;
		}
		image.GameplayEnabled = UpdatePosition();
		return true;
	}
	
	public bool Enabled {
		set {enabled = value; if (image != null) image.GameplayEnabled = value;}
	}
}

public class GUIScriptRadar : GUIScript {
	
	private IGUIImage imageItem;
	private IGUIImage imageEnemy;
	
	private bool enabled = false;
	
	/// <summary>
	/// Counter for unique clone names (radar1, radar2 and so on); names are never reused after
	/// removal.
	/// </summary>
	private int currentRadarItem = 1;
	
	private List<GUIRadarItem> items = new List<GUIRadarItem>();
	
	public GUIScriptRadar() : base() {
	}
	
	public override void Init(GUIPresetManager manager, GUIPreset preset) {
		base.Init (manager, preset);
		imageItem = preset.GetImage("ui_radar_item");
		imageEnemy = preset.GetImage("ui_radar_enemy");
		manager.StartCoroutine(RadarItemCoroutine());
	}
	
	private IGUIImage GetRadarImage(RadarItemType type) {
		if (type == RadarItemType.Item) {
			return imageItem;
		}
		if (type == RadarItemType.Enemy) {
			return imageEnemy;
		}
		Debug.Log("GUIRadar.GetRadarImage: unknown RadarItemType: " + type);
		return null;
	}
	
	public void Add(RadarItemType type, Transform[] transforms) {
		IGUIImage radarImage = GetRadarImage(type);
		// GetRadarImage has already logged the unknown type, and nothing is added.
		if (radarImage == null) {
			return;
		}
		
		GUIPresetLoader loader = new GUIPresetLoader(preset);
		GUIProfileManager pm = preset.Parent.ProfileManager;
		foreach (Transform tr in transforms) {
			IGUIImage image = loader.CreateImage("radar" + currentRadarItem++, GUIPositionType.Fixed, radarImage);
			image.InitProfile(pm);
			preset.Add(image);
			
			GUIRadarItem item = new GUIRadarItem(preset, image, tr);
			// New items take the script's current state, so markers added while the radar is off
			// stay hidden.
			item.Enabled = enabled;
			items.Add(item);
		}
	}
	
	private IEnumerator RadarItemCoroutine() {
		while (true) {
			int i = 0;
			// i advances only past a kept item. After RemoveAt the next item shifts into slot i,
			// so each item is visited once per pass.
			while (i < items.Count) {
				if (items[i].Update()) {
					i++;
				}
				else {
					items[i].DeInit();
					items.RemoveAt(i);
				}
			}
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	public bool Enabled {
		set {
			if (enabled == value) {
				return;
			}
			enabled = value;
			foreach(GUIRadarItem item in items) {
				item.Enabled = value;
			}
		}
		get {
			return enabled;
		}
	}
}
