/*
 * Holds one screen's GUI content: fonts, sprites and typed item lists, plus buttons, push and
 * sound observers, transform attachments, moving items and translations. It routes touches and
 * button actions back to the owning preset manager. Each typed Add overload stores the item in its
 * own list and in the shared items list, which Enabled, Hide, InitProfiles and DeInit walk. Show
 * and Hide reset moving items and may start a coroutine on the manager that animates them.
 * GUIItemSetup parses key/value tokens and applies them to an item of a preset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUIPreset {
	public const int DEFAULT_IMAGE_LAYER = 300;
	public const int DEFAULT_TEXT_FIELD_LAYER = 500;
	/// <summary>
	/// AddButton compares action types against these two strings to pick a handler; any other
	/// non-empty action type goes to the manager's custom action.
	/// </summary>
	private const string ACTION_SWITCH_PRESET = "preset";
	private const string ACTION_LOAD_SCENE = "scene";

	private GUIManager parent;
	private GUIPresetManager manager;
	private GUIProfileID defaultResolutionType;
	/// <summary>
	/// True when the current resolution differs from this preset's default resolution type; it is
	/// only exposed through the InitProfile property here.
	/// </summary>
	private bool initProfile;
	
	private string id;
	private GUIDrawMode drawMode;

	private Dictionary<string, IGUIFont> fonts = new Dictionary<string, IGUIFont>();
	private List<IGUISprite> sprites = new List<IGUISprite>();

	/// <summary>
	/// Union of every typed item list; Add&lt;T&gt; and Remove&lt;T&gt; keep it in step, while
	/// fonts, sprites and buttons are kept outside it.
	/// </summary>
	private List<IGUIItem> items = new List<IGUIItem>();
	private List<GUIRect> rects = new List<GUIRect>();
	private List<IGUIImage> images = new List<IGUIImage>();
	private List<IGUITextField> textFields = new List<IGUITextField>();
	private List<IGUIProgressBar> progressBars = new List<IGUIProgressBar>();
	private List<IGUISlider> sliders = new List<IGUISlider>();
	private List<IGUIGroup> groups = new List<IGUIGroup>();
	private List<IGUIScrollBox> scrollBoxes = new List<IGUIScrollBox>();

	private List<GUIButton> buttons = new List<GUIButton>();
	private List<GUIButtonPushObserver> buttonPushObservers = new List<GUIButtonPushObserver>();
	private List<GUIButtonSoundObserver> buttonSoundObservers = new List<GUIButtonSoundObserver>();

	private List<GUITransformAttachment> transformAttachments = new List<GUITransformAttachment>();

	private List<GUIMovingItem> movingItems = new List<GUIMovingItem>();

	/// <summary>
	/// Set while UpdateMovingItemsCoroutine runs; it stops a second run from starting and makes
	/// ProcessTouch refuse new touches.
	/// </summary>
	private bool movingItemsCoroutineStarted;

	private List<GUITranslate> translates = new List<GUITranslate>();

	/// <summary>
	/// Passed to the parent in GetSpriteManager.
	/// </summary>
	private int renderQueue;

	/// <summary>
	/// Preset-level flag that Add&lt;T&gt; copies onto each newly added item.
	/// </summary>
	private bool enabled;
	
	public GUIPreset(GUIManager parent, GUIPresetManager manager, string id, GUIProfileID defaultResolutionType) {
		// With a null parent or manager only the id is stored, drawMode and defaultResolutionType
		// keep their defaults and initProfile stays false; the Dummy instance is built this way,
		// so members that reach parent or manager can't be used on it.
		if (parent == null || manager == null) {
			this.id = id;
		}
		else {
			this.parent = parent;
			this.manager = manager;
			this.id = id;
			this.defaultResolutionType = defaultResolutionType;
			this.initProfile = !parent.ProfileManager.IsCurrentResolutionDefault(defaultResolutionType);
			this.drawMode = manager.drawMode;
		}
	}
	
	/// <summary>
	/// Shared placeholder with id "dummy", returned by the Dummy property.
	/// </summary>
	private static GUIPreset dummy = new GUIPreset(null, null, "dummy", GUIProfileID.iPad);

	/* Initialize preset */
	public void Init() {
		// Buttons from AddButton, sliders and scroll boxes all end up in buttons; groups also
		// count here even though adding one creates no button. Content must be added before Init
		// for this check to see it.
		if (this.buttons.Count > 0 || this.sliders.Count > 0 || this.groups.Count > 0 || this.scrollBoxes.Count > 0) {
			parent.AddTouchListener(this);
		}

		InitProfiles();
	}
	
	public void DeInit() {
		// The same check as in Init, so every screen that registered is removed.
		if (this.buttons.Count > 0 || this.sliders.Count > 0 || this.groups.Count > 0 || this.scrollBoxes.Count > 0) {
			parent.RemoveTouchListener(this);
		}

		// Sprites and items are deinitialized before Clear drops the references to them.
		foreach (IGUISprite sprite in sprites) {
			sprite.DeInit();
		}
		
		foreach (IGUIItem item in items) {
			item.DeInit();
		}

		Clear();
	}
	
	/* Clear preset */
	public void Clear() {
		// Only drops references: nothing is deinitialized, the touch listener stays registered,
		// and enabled and renderQueue keep their values.
		fonts.Clear();
		sprites.Clear();
		
		items.Clear();
		rects.Clear();
		images.Clear();
		textFields.Clear();
		progressBars.Clear();
		sliders.Clear();
		groups.Clear();
		scrollBoxes.Clear();

		buttons.Clear();
		buttonPushObservers.Clear();
		buttonSoundObservers.Clear();

		transformAttachments.Clear();

		movingItems.Clear();

		translates.Clear();
	}
	
	/* Read-only ID */
	public string ID {
		get {
			return id;
		}
	}
	
	/* Debug name */
	public string Name {
		get {
			return id;
		}
	}
	
	/* Read-only DrawMode */
	public GUIDrawMode DrawMode {
		get {
			return drawMode;
		}
	}

	public int RenderQueue {
		get {
			return renderQueue;
		}
		set {
			renderQueue = value;
		}
	}

	public GUIManager Parent {
		get {
			return parent;
		}
	}

	public GUIPresetManager Manager {
		get {
			return manager;
		}
	}

	/* Profile */
	public void InitProfiles() {
		// Fonts get the profile before items.
		GUIProfileManager profileManager = parent.ProfileManager;
		foreach (KeyValuePair<string, IGUIFont> keyValue in fonts) {
			keyValue.Value.InitProfile(profileManager);
		}

		foreach (IGUIItem item in items) {
			item.InitProfile(profileManager);
		}
	}
	
	public GUIProfileID DefaultResolutionType {
		get {
			return defaultResolutionType;
		}
	}
	
	public bool InitProfile {
		get {
			return initProfile;
		}
	}

	/* Enable/Disable */
	public void Show() {
		// The Enabled setter turns every item on before moving items are reset toward their shown
		// state; the manager is told last, with this preset's id.
		Enabled = true;
		ResetMovingItems(true);
		manager.OnPresetShow(id);
	}

	public void Hide() {
		// The field is set directly instead of through the Enabled setter, so items can be
		// excluded below.
		enabled = false;
		// Moving items that are visible stay enabled so their exit animation can play; the
		// coroutine disables each one once its Progress reaches 0. Example: a visible sliding
		// panel and a static label: the label is disabled at once, the panel when its animation
		// ends.
		List<IGUIItem> excludedItems = new List<IGUIItem>();
		foreach (GUIMovingItem movingItem in movingItems) {
			if (movingItem.Item.Enabled) {
				excludedItems.Add(movingItem.Item);
			}
		}
		EnableAllExcept(excludedItems, false);
		ResetMovingItems(false);
	}

	public void Enable(string id, bool enable) {
		// Every item with the id changes, not just the first, and rects are included since they
		// are in items.
		foreach (IGUIItem item in items) {
			if (item.ID == id) {
				item.Enabled = enable;
			}
		}
	}	
	
	public void EnableGameplay(string id, bool enable) {
		foreach (IGUIItem item in items) {
			if (item.ID == id) {
				item.GameplayEnabled = enable;
			}
		}
	}
	
	public void EnableAllExcept(List<IGUIItem> excludedItems, bool enable) {
		foreach (IGUIItem item in items) {
			// Contains uses the items' equality, so exclusion works on the same instances that
			// were added.
			if (!excludedItems.Contains(item)) {
				item.Enabled = enable;
			}
		}
	}

	public bool Enabled {
		get {
			return enabled;
		}
		// Writes every item, overriding earlier per-item Enable calls.
		set {
			enabled = value;
			foreach (IGUIItem item in items) {
				item.Enabled = value;
			}
		}
	}

	/* Add/Remove GUI items */
	private T GetItem<T>(List<T> items, string id) where T: class, IGUIItem {
		foreach (T item in items) {
			if (item.ID == id) {
				return item;
			}
		}
		return null;
	}

	private bool Add<T>(List<T> items, T item) where T: class, IGUIItem {
		// A repeated add is ignored and returns false; a new item takes the preset's current
		// enabled state, so items added to a hidden preset start disabled.
		if (!items.Contains(item)) {
			item.Enabled = enabled;
			items.Add(item);
			this.items.Add(item);
			return true;
		}
		return false;
	}

	private bool Remove<T>(List<T> items, T item) where T: class, IGUIItem {
		// Removes from the typed list and the shared list without deinitializing the item.
		if (items.Contains(item)) {
			items.Remove(item);
			this.items.Remove(item);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Searches images, text fields, progress bars, sliders and scroll boxes in that order; an id
	/// shared across those types resolves to the first hit, and rects and groups are not searched,
	/// so GetRect and GetGroup are needed for them.
	/// </summary>
	public IGUIItem GetItem(string id) {
		IGUIImage image = GetImage(id);
		if (image != null) {
			return image;
		}
		IGUITextField textField = GetTextField(id);
		if (textField != null) {
			return textField;
		}
		IGUIProgressBar progressBar = GetProgressBar(id);
		if (progressBar != null) {
			return progressBar;
		}
		IGUISlider slider = GetSlider(id);
		if (slider != null) {
			return slider;
		}
		IGUIScrollBox scrollBox = GetScrollBox(id);
		if (scrollBox != null) {
			return scrollBox;
		}
		return null;
	}

	public void Add(IGUIFont font) {
		// The first font with an ID is kept; a later font with the same ID is ignored.
		if (!fonts.ContainsKey(font.ID)) {
			fonts[font.ID] = font;
		}
	}

	public void Remove(IGUIFont font) {
		if (fonts.ContainsKey(font.ID)) {
			fonts.Remove(font.ID);
		}
	}

	public IGUIFont GetFont(string id) {
		return fonts.ContainsKey(id) ? fonts[id] : null;
	}

	public void Add(IGUISprite sprite) {
		// Duplicates are rejected by reference, yet GetSprite matches by ID and returns the first
		// one.
		if (!sprites.Contains(sprite)) {
			sprites.Add(sprite);
		}
	}

	public void Remove(IGUISprite sprite) {
		if (sprites.Contains(sprite)) {
			sprites.Remove(sprite);
		}
	}

	public IGUISprite GetSprite(string id) {
		foreach (IGUISprite sprite in sprites) {
			if (sprite.ID == id) {
				return sprite;
			}
		}
		return null;
	}

	public void Add(GUIRect rect) {
		Add(rects, rect);
	}

	public void Remove(GUIRect rect) {
		Remove(rects, rect);
	}

	public GUIRect GetRect(string id) {
		return GetItem(rects, id);
	}

	public void Add(IGUIImage image) {
		Add(images, image);
	}

	public void Remove(IGUIImage image) {
		Remove(images, image);
	}

	public IGUIImage GetImage(string id) {
		return GetItem(images, id);
	}
	
	public void Add(IGUITextField textField) {
		Add(textFields, textField);
	}
	
	public void Remove(IGUITextField textField) {
		Remove(textFields, textField);
	}
	
	public IGUITextField GetTextField(string id) {
		return GetItem(textFields, id);
	}
	
	public void Add(IGUIProgressBar progressBar) {
		Add(progressBars, progressBar);
	}
	
	public void Remove(IGUIProgressBar progressBar) {
		Remove(progressBars, progressBar);
	}
	
	public IGUIProgressBar GetProgressBar(string id) {
		return GetItem(progressBars, id);
	}

	public void Add(IGUISlider slider) {
		// The button is created only on first insertion. Delegates run in subscription order, so
		// the manager hears about the move before the slider handles the touch.
		if (Add(sliders, slider)) {
			GUIButton button = new GUIButton(slider, 0, true, true);
			button.HoldTouchCallback += SliderMove;
			button.HoldTouchCallback += slider.ProcessTouch;
			buttons.Add(button);
		}
	}
	
	public void Remove(IGUISlider slider) {
		if (Remove(sliders, slider)) {
			// The button is found by the slider's ID; its hold callbacks are cleared before it
			// leaves buttons.
			GUIButton button = GetButton(slider.ID);
			if (button != null) {
				button.HoldTouchCallback = null;
				Remove(button);
			}
		}
	}
	
	public IGUISlider GetSlider(string id) {
		return GetItem(sliders, id);
	}

	private void SliderMove(GUIButton sender, MyTouch touch) {
		IGUISlider slider = sender.Item as IGUISlider;
		if (slider != null) {
			manager.SliderMove(slider);
		}
	}

	public void Add(IGUIGroup group_) {
		if (Add(groups, group_)) {
			if (!group_.Scrollable) {
				if (group_.ContainsButtons) {
				}
			}
		}
	}
	
	public void Remove(IGUIGroup group_) {
		if (Remove(groups, group_)) {
			// Only scrollable groups have a button looked up and dropped by the group's ID.
			if (group_.Scrollable) {
				GUIButton button = GetButton(group_.ID);
				if (button != null) {
					button.HoldTouchCallback = null;
					Remove(button);
				}
			}
		}
	}
	
	public IGUIGroup GetGroup(string id) {
		return GetItem(groups, id);
	}

	private void GroupMove(GUIButton sender, MyTouch touch) {
		IGUIGroup group = sender.Item as IGUIGroup;
		if (group != null) {
			manager.GroupMove(group);
		}
	}

	public void Add(IGUIScrollBox scrollBox) {
		if (Add(scrollBoxes, scrollBox)) {
			// Scroll boxes get a hold-touch button like sliders, which first notifies the manager.
			GUIButton button = new GUIButton(scrollBox, 0, true, true);
			button.HoldTouchCallback += ScrollBoxMove;
			button.HoldTouchCallback += scrollBox.ProcessTouch;
			buttons.Add(button);
		}
	}
	
	public void Remove(IGUIScrollBox scrollBox) {
		if (Remove(scrollBoxes, scrollBox)) {
			GUIButton button = GetButton(scrollBox.ID);
			if (button != null) {
				button.HoldTouchCallback = null;
				Remove(button);
			}
		}
	}
	
	public IGUIScrollBox GetScrollBox(string id) {
		return GetItem(scrollBoxes, id);
	}

	private void ScrollBoxMove(GUIButton sender, MyTouch touch) {
		IGUIScrollBox scrollBox = sender.Item as IGUIScrollBox;
		if (scrollBox != null) {
			manager.ScrollBoxMove(scrollBox);
		}
	}

	/* Button processing */
	public GUIButton AddButton(IGUIItem item, RectOffset buttonBorder, bool immediate, bool holdTouch, string actionType, string actionParam) {
		// The button is stored before handlers are wired. Example: actionType "preset" with param
		// "menu" makes a push call manager.SwitchPreset("menu"). An empty actionType wires
		// nothing, leaving AddButtonPushedCallback to attach handlers; a null one is not equal to
		// string.Empty, so it is treated as custom.
		GUIButton button = new GUIButton(item, buttonBorder, immediate, holdTouch);
		button.actionType = actionType;
		button.actionParam = actionParam;
		buttons.Add(button);
		if (actionType == ACTION_SWITCH_PRESET) {
			button.PushedCallback += ButtonSwitchPreset;
		}
		else if (actionType == ACTION_LOAD_SCENE) {
			button.PushedCallback += ButtonLoadScene;
		}
		else if (actionType != string.Empty) {
			button.PushedCallback += ButtonCustomAction;
			// A hold-touch handler is attached only for custom action types.
			if (holdTouch) {
				button.HoldTouchCallback += ButtonCustomHoldTouch;
			}
		}
		return button;
	}

	private void ButtonSwitchPreset(GUIButton sender, MyTouch touch) {
		manager.SwitchPreset(sender.actionParam);
	}

	private void ButtonLoadScene(GUIButton sender, MyTouch touch) {
		manager.LoadScene(sender.actionParam);
	}

	private void ButtonCustomAction(GUIButton sender, MyTouch touch) {
		manager.CustomButtonAction(sender.actionType, sender.actionParam);
	}

	private void ButtonCustomHoldTouch(GUIButton sender, MyTouch touch) {
		manager.CustomButtonHoldTouch(touch, sender.actionType, sender.actionParam);
	}
	
	public void Remove(GUIButton button) {
		// Only the buttons list changes; observers built on this button stay in their lists.
		if (buttons.Contains(button)) {
			buttons.Remove(button);
		}
	}
	
	public void ClearButtons() {
		// Sound observers, and the items behind slider and scroll box buttons, are left in their
		// lists.
		buttons.Clear();
		buttonPushObservers.Clear();
	}
	
	public GUIButton GetButton(string buttonID) {
		foreach (GUIButton button in buttons) {
			if (button.ID == buttonID) {
				return button;
			}
		}
		return null;
	}

	/// <summary>
	/// An unknown button ID is silently ignored; the same holds for AddButtonHoldTouchCallback.
	/// </summary>
	public void AddButtonPushedCallback(string buttonID, GUIButtonCallback callback) {
		GUIButton button = GetButton(buttonID);
		if (button != null) {
			button.PushedCallback += callback;
		}
	}

	public void AddButtonHoldTouchCallback(string buttonID, GUIButtonCallback callback) {
		GUIButton button = GetButton(buttonID);
		if (button != null) {
			button.HoldTouchCallback += callback;
		}
	}

	// Returns true if touch is processed
	public bool ProcessButtons(MyTouch touch) {
		// Buttons are tried in insertion order and the first to claim the touch ends the loop, so
		// earlier buttons win where they overlap.
		foreach (GUIButton button in buttons) {
			if (button.ProcessTouch(touch)) {
				return true;
			}	
		}
		return false;
	}
	
	public GUIButtonPushObserver AddButtonPushObserver(GUIButton button, IGUIImage image, IGUISprite sprite) {
		// The image must already carry a sprite; otherwise this logs and returns null.
		if (button != null && image != null && image.Sprite != null && sprite != null) {
			GUIButtonPushObserver pushObserver = new GUIButtonPushObserver(button, image, sprite);
			buttonPushObservers.Add(pushObserver);
			return pushObserver;
		}
		Debug.Log("GUIPreset.AddButtonPushObserver: something went wrong");
		return null;
	}
	
	public GUIButtonSoundObserver AddButtonSoundObserver(GUIButton button, string clipName) {
		// Only an empty name is rejected, so a null clipName passes this check.
		if (button != null && clipName != string.Empty) {
			GUIButtonSoundObserver soundObserver = new GUIButtonSoundObserver(button, clipName);
			buttonSoundObservers.Add(soundObserver);
			return soundObserver;
		}
		Debug.Log("GUIPreset.AddButtonSoundObserver: something went wrong");
		return null;
	}

	/* Transform attachments */
	public GUITransformAttachment AddTransformAttachment(IGUIItem item, string transformName) {
		// GameObject.Find looks up an active object by name once, when the attachment is added; if
		// none is found this logs and returns null.
		GameObject go = GameObject.Find(transformName);
		if (go != null) {
			GUITransformAttachment transformAttachment = new GUITransformAttachment(parent, item, go.transform);
			transformAttachments.Add(transformAttachment);
			return transformAttachment;
		}
		Debug.Log("GUIPreset.AddtransformAttachment: can't find game object with name: " + transformName);
		return null;
	}
	
	public void UpdateTransformAttachments() {
		// Attachments update in insertion order.
		foreach (GUITransformAttachment transformAttachment in transformAttachments) {
			transformAttachment.Update();
		}
	}
	
	public void ClearTransformAttachments() {
		transformAttachments.Clear();
	}

	/* Touch processing */
	public bool ProcessTouch(MyTouch touch) {
		// While moving items animate, new touches (Began) are refused so no button starts
		// mid-animation; later phases of touches already begun still reach the buttons.
		if (touch.phase == TouchPhase.Began && movingItemsCoroutineStarted) {
			return false;
		}
		return ProcessButtons(touch);
	}
	
	/* Key processing */
	public bool ProcessKey(MyKey key, MyKeyFunction keyFunction) {
		// Always false.
		return false;
	}

	/* Moving items */
	public GUIMovingItem AddMovingItem(IGUIItem item, GUIMovingItem.InitialPosition initialPosition, float delayOn, float delayOff, bool setInitRect) {
		// The moving item is listed before Init runs with the parent.
		GUIMovingItem movingItem = new GUIMovingItem(this, item, initialPosition, delayOn, delayOff);
		movingItems.Add(movingItem);
		movingItem.Init(parent, setInitRect);
		return movingItem;
	}

	public GUIMovingItem AddMovingItem(IGUIItem item, GUIMovingItem.InitialPosition initialPosition, bool setInitRect) {
		return AddMovingItem(item, initialPosition, 0.0f, 0.0f, setInitRect);
	}

	public void RemoveMovingItem(GUIMovingItem movingItem) {
		if (movingItems.Contains(movingItem)) {
			movingItems.Remove(movingItem);
		}
	}
	
	public void ClearMovingItems() {
		movingItems.Clear();
	}
	
	public GUIMovingItem GetMovingItem(string id) {
		foreach (GUIMovingItem movingItem in movingItems) {
			if (movingItem.ID == id) {
				return movingItem;
			}
		}
		return null;
	}

	public GUIMovingItem GetMovingItem(IGUIItem item) {
		foreach (GUIMovingItem movingItem in movingItems) {
			if (movingItem.Item == item) {
				return movingItem;
			}
		}
		return null;
	}
	
	public void ResetMovingItem(string id, bool enabled) {
		// Only items whose NeedReset agrees are reset; the coroutine is started once, and only if
		// something was reset and no run is active.
		bool ok = false;
		foreach (GUIMovingItem movingItem in movingItems) {
			if (movingItem.ID == id && movingItem.NeedReset(enabled)) {
				ok = true;
				movingItem.Reset(enabled);
			}
		}
		if (ok && !movingItemsCoroutineStarted) {
			manager.StartCoroutine(UpdateMovingItemsCoroutine());
		}
	}

	public void ResetMovingItems(bool enabled) {
		bool ok = false;
		foreach (GUIMovingItem movingItem in movingItems) {
			if (movingItem.NeedReset(enabled)) {
				ok = true;
				movingItem.Reset(enabled);
			}
		}
		if (ok && !movingItemsCoroutineStarted) {
			manager.StartCoroutine(UpdateMovingItemsCoroutine());
		}
	}

	IEnumerator UpdateMovingItemsCoroutine() {
		// Unity runs a coroutine synchronously up to its first yield, so this flag is set before
		// StartCoroutine returns.
		movingItemsCoroutineStarted = true;
		yield return new WaitForSeconds(0.010f);
		// One pass per frame after the first 10 ms wait. Example: of two items, one stops at
		// Progress 0 and is disabled while the other still moves, so the loop goes on; it ends
		// when nothing moves or the list is empty.
		while (movingItems.Count > 0) {
			bool ok = false;
			foreach (GUIMovingItem movingItem in movingItems) {
				movingItem.Update();
				if (movingItem.IsMoving) {
					ok = true;
				}
				else {
					if (movingItem.Progress == 0.0f) {
						movingItem.Item.Enabled = false;
					}
				}
			}
			if (!ok) {
				break;
			}
			yield return null;
		}
		// Clearing the flag lets a later reset start a new run and lets ProcessTouch accept
		// touches again.
		movingItemsCoroutineStarted = false;
		yield return null;
	}

	public bool MovingItemsInProgress {
		get {
			return movingItemsCoroutineStarted;
		}
	}

	/* Translator */
	public void AddTranslate(IGUITextField textField, string translateID) {
		// No duplicate check: two translates for one field both update.
		translates.Add(new GUITranslate(textField, translateID));
	}
	
	/// <summary>
	/// An unknown text field ID is ignored.
	/// </summary>
	public void AddTranslate(string textFieldID, string translateID) {
		IGUITextField textField = GetTextField(textFieldID);
		if (textField != null) {
			translates.Add(new GUITranslate(textField, translateID));
		}
	}

	public void UpdateTranslates() {
		foreach (GUITranslate translate in translates) {
			translate.Update();
		}
	}
	
	public void ClearTranslates() {
		translates.Clear();
	}

	/* Common methods */
	public static void EnableItems(IGUIItem[] items, bool enable) {
		foreach (IGUIItem item in items) {
			item.Enabled = enable;
		}
	}
	
	public static void EnableItems(List<IGUIItem> items, bool enable) {
		foreach (IGUIItem item in items) {
			item.Enabled = enable;
		}
	}
	
	public void SetSprite(string imageID, IGUISprite sprite) {
		IGUIImage image = GetImage(imageID);
		if (image != null) {
			image.Sprite = sprite;
		}
	}

	public void SetSprite(string imageID, string spriteID) {
		// Nothing happens if either the sprite ID or the image ID is unknown.
		IGUISprite sprite = GetSprite(spriteID);
		if (sprite != null) {
			SetSprite(imageID, sprite);
		}
	}

	public void SetText(string textFieldID, string text) {
		IGUITextField textField = GetTextField(textFieldID);
		if (textField != null) {
			textField.Text = text;
		}
	}
	
	public void SetProgress(string progressBarID, float progress) {
		IGUIProgressBar progressBar = GetProgressBar(progressBarID);
		if (progressBar != null) {
			progressBar.Progress = progress;
		}
	}
	
	public void SetSliderProgress(string sliderID, float progress) {
		IGUISlider slider = GetSlider(sliderID);
		if (slider != null) {
			slider.Progress = progress;
		}
	}

	/* Parents */
	public Texture GetAtlas(string textureName) {
		return parent.Atlas.Get(textureName);
	}
	
	public GUISpriteSManager GetSpriteManager(string textureName) {
		// This preset's render queue is passed along with the texture name.
		return parent.GetSpriteManager(textureName, renderQueue);
	}
	
	public static GUIPreset Dummy {
		get {
			return dummy;
		}
	}

	public void WriteDebugInfo() {
	}
}

/* GUIItemSetup class */
public class GUIItemSetup {
	/// <summary>
	/// Overwritten by the constructor with the id it receives.
	/// </summary>
	public string source = string.Empty;
	public GUIPositionType positionType = GUIPositionType.CenterScale;
	public GUIMovingItem.InitialPosition initialPosition = GUIMovingItem.InitialPosition.Current;
	public string transformAttachment = string.Empty;
	/// <summary>
	/// int.MaxValue means leave the item's draw layer as it is.
	/// </summary>
	public int layer = int.MaxValue;

	public GUIItemSetup(string id) {
		this.source = id;
	}

	public bool Parse(string[] tokens) {
		// tokens[0] is the key and tokens[1] the value, both trimmed; a known key with no value
		// throws on the index, and the enum and int parses throw on bad text. Example: {"layer", "
		// 42 "} sets layer to 42. Unknown keys return false.
		string part = tokens[0].Trim();
		if (part == "source") {
			source = tokens[1].Trim();
		}
		else if (part == "pos") {
			positionType = (GUIPositionType)System.Enum.Parse(typeof(GUIPositionType), tokens[1].Trim());
		}
		else if (part == "move") {
			initialPosition = (GUIMovingItem.InitialPosition)System.Enum.Parse(typeof(GUIMovingItem.InitialPosition), tokens[1].Trim());
		}
		else if (part == "transform") {
			transformAttachment = tokens[1].Trim();
		}
		else if (part == "layer") {
			layer = int.Parse(tokens[1].Trim());
		}
		else {
			return false;
		}
		return true;
	}

	public void InitItem(GUIPreset preset, IGUIItem item) {
		// Current means no animation; any other start position makes a moving item with delays 0.8
		// and 0.2 that sets its initial rect.
		if (initialPosition != GUIMovingItem.InitialPosition.Current) {
			preset.AddMovingItem(item, initialPosition, 0.8f, 0.2f, true);
		}
		// A missing object only makes AddTransformAttachment log; the item is still set up.
		if (transformAttachment != string.Empty) {
			preset.AddTransformAttachment(item, transformAttachment);
		}
		if (layer != int.MaxValue) {
			item.DrawLayer = layer;
		}
	}
}
