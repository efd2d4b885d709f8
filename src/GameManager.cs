/*
 * Runs a scene-level controller behind a static facade that other scripts call without holding a
 * reference. Scene objects such as the gameplay manager, car, GUI, audio and camera are found
 * lazily with FindObjectOfType and cached in statics. A nested pause counter drives Pause, which
 * disables or notifies scripts and freezes moving rigidbodies through RigidbodyPause snapshots.
 * Update and FixedUpdate advance game time only while unpaused. Awake resets per-scene state, and
 * Start sets up services, starts gameplay and applies any pause requested earlier. LoadLevel fades
 * out before switching scenes, and SendPostData posts forms through coroutines on this instance.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Captures a rigidbody's velocities and makes it kinematic; Resume turns simulation back on and
/// reapplies them. Only built for bodies that were not kinematic, so resuming leaves each of them
/// dynamic.
/// </summary>
public class RigidbodyPause
{
	private Vector3 velocity;
	private Vector3 angularVelocity;
	private Rigidbody pausedRigidbody;
	
	public RigidbodyPause(Rigidbody r) 
	{
		velocity = r.velocity;
		angularVelocity = r.angularVelocity;
		pausedRigidbody = r;
		r.isKinematic = true;
	}
	
	public void Resume() 
	{
		pausedRigidbody.isKinematic = false;
		pausedRigidbody.velocity = velocity;
		pausedRigidbody.angularVelocity = angularVelocity;
	}
}

public class GameManager : MonoBehaviour
{
	private const string KEY_GOD_MODE = "GOD_MODE";
	private const string KEY_MASTER_WEAPONS = "MASTER_WEAPONS";
	private const string KEY_ACTIVE_PROFILE_INDEX = "ActiveProfile";
	
	/// <summary>
	/// Inspector override: On or Off forces the option, and any other value defers to godModeFlag,
	/// which is stored in PlayerPrefs.
	/// </summary>
	public DevOption godMode = DevOption.None;
	[HideInInspector]
	public int godModeFlag = 0;
	
	public DevOption masterWeapons = DevOption.None;
	[HideInInspector]
	public int masterWeaponsFlag = 0;
	
	private InputManager inputManager = new InputManager();
	
	public const string MAIN_MENU_NAME = "main_menu";
	public const string TUTORIAL_LEVEL_NAME = "level_TUTORIAL_1";
	public const string SELECT_LEVEL_NAME = "menu_select_level";
	public const string SHOP_LEVEL_NAME = "menu_garaz";
	public const string STATS_LEVEL_NAME = "stats";
	public const string LOADING_SCREEN_LEVEL_NAME = "loading_screen";
		
	static LoadLevelCallback loadLevelCallback = null;
	
	private static float gameTime = 0.0f;
	private static float fixedGameTime = 0.0f;
	
	private static Transform cameraTarget = null;
	
	public AudioManager audioManagerPrefab = null;
	
	public GameData gameData = null;
	
	/*** pause ***/
	private static System.Type[] notPausedTypes = new System.Type[] { typeof(GameManager), typeof(GameplayManager), typeof(GUIManager), typeof(GUISpriteSManager), typeof(GUIPresetManager) };
	/// <summary>
	/// Scripts changed by the last pause; resume walks only this list.
	/// </summary>
	private static List<MonoBehaviour> pausedScripts = new List<MonoBehaviour>();
	private static List<RigidbodyPause> pausedRigidbodies = new List<RigidbodyPause>();
	/// <summary>
	/// Pause depth, where 0 means running. Only the step from 0 to 1 and the step from 1 to 0
	/// actually pause or resume.
	/// </summary>
	private static int paused = 0;
	
	public static bool updateTimeDuringPause = false;
	
	/// <summary>
	/// False until Start has run in this scene; a pause requested before then is deferred through
	/// pauseAfterStart.
	/// </summary>
	private static bool started = false;
	
	private static bool pauseAfterStart = false;
	
	private static string nextLevelName = string.Empty;
	
	private static bool gameFinished = false;
	private static bool gameFinishedOK = false;
	
	// singletons
	private static GameManager instance = null;
	private static GUIManager guiManager = null;
	private static AudioManager audioManager = null;
	private static CameraControl cameraScript = null;
	
	/// <summary>
	/// Gets the instance of the game manager
	/// </summary>
    private static GameManager Instance
    {
    	get {
    		// Unity's null check also treats a destroyed object as null, so a manager destroyed
    		// with its scene is searched for again.
    		if (instance == null) {
    			instance = FindObjectOfType(typeof(GameManager)) as GameManager;
    		}
    		return instance;
    	}
    }
    
    /// <summary>
    /// Gets value whether the game manager is loaded
    /// </summary>
    public static bool IsLoaded {
    	get { return Instance != null; }
    }
    
    private static GameplayManager gameplay = null;
    public static GameplayManager Gameplay {
    	get {
    		if (gameplay == null) {
    			gameplay = FindObjectOfType(typeof(GameplayManager)) as GameplayManager;
    		}
    		return gameplay;
    	}
    }
    
    private static ZombieOne car = null;
    public static ZombieOne Car {
    	get {
    		if (car == null) {
    			car = FindObjectOfType(typeof(ZombieOne)) as ZombieOne;
    		}
    		return car;
    	}
    }
    
    private static Control controlScript = null;
	public static Control ControlScript 
	{ 
    	get {
    		if (controlScript == null) {
    			controlScript = FindObjectOfType(typeof(Control)) as Control;
    		}
    		return controlScript;
    	}
	}
    
    private static ParticlesProxy particlesProxy = null;
	public static ParticlesProxy Particles
	{ 
    	get {
    		if (particlesProxy == null) {
    			particlesProxy = FindObjectOfType(typeof(ParticlesProxy)) as ParticlesProxy;
    		}
    		return particlesProxy;
    	}
	}
		
	static private float accelerometerUpdateInterval = 1.0f / 60.0f;
	static private float lowPassKernelWidthInSeconds = 0.1f;
	/// <summary>
	/// (1/60)/0.1 is about 0.167, so each new frame moves the filtered value about a sixth of the
	/// way toward the raw reading.
	/// </summary>
	static private float lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
	
	private static Vector3 lowPassValue = Vector3.zero;
	private static float accelerationSampleTime = 0.0f;
	
	/// <summary>
	/// Finishes the game.
	/// </summary>
	/// <param name='ok'>
	/// won=true, lost=false
	/// </param>
	static public void FinishGame(bool ok)
	{
		gameFinished = true;
		gameFinishedOK = ok;
    }
	
	static public bool GameFinished
	{
		get { return gameFinished; }
	}
	
	static public bool GameFinishedOK
	{
		get { return gameFinishedOK; }
	}
	
    private static void PauseScripts(bool pause)
    {
		if (pause) { // pause
			pausedScripts.Clear();
			UnityEngine.Object[] scripts = FindObjectsOfType(typeof(MonoBehaviour));
			
			// iterates all monobehavious in the scene
			System.Type guiPresetManagerType = typeof(GUIPresetManager);
			foreach (MonoBehaviour m in scripts)
			{
				System.Type scriptType = m.GetType();
				
				// Types are matched exactly through GetType, so subclasses of the listed types
				// would be paused; GUIPresetManager and its subclasses are also skipped through
				// IsInstanceOfType.
				if (System.Array.IndexOf(notPausedTypes, scriptType) != -1 ||
					guiPresetManagerType.IsInstanceOfType(m)) continue;
				
				// IPause scripts are notified even when disabled and are not switched off. Other
				// scripts are paused only when enabled, so a script that was already off stays off
				// at resume.
				if (m is IPause)
				{
					(m as IPause).Pause(true);
					pausedScripts.Add(m);
				}
				else if (m.enabled)
				{
					m.enabled = false;
					pausedScripts.Add(m);
				}
			}
		} else { // resume
			foreach (MonoBehaviour m in pausedScripts)
			{
				// Scripts destroyed while paused compare equal to null and are skipped.
				if (m == null) continue;
				
				if (m is IPause)
				{
					(m as IPause).Pause(false);
				} else {
					m.enabled = true;
				}
			}
			pausedScripts.Clear();	
		}
    }
	
	/// <summary>
	/// Pauses (set isKinematic to true) or resume all Rigidbodies (Rigidbodies that already had isKinematic to true, will not pause).
	/// </summary>
	/// <param name='pause'>
	/// true = pause, false = resume
	/// </param>
    private static void PauseRigidbodies(bool pause)
    {
		if (pause) {
			pausedRigidbodies.Clear();
			UnityEngine.Object[] rigidbodies = FindObjectsOfType(typeof(Rigidbody));
			
			foreach (Rigidbody r in rigidbodies)
			{
				if (!r.isKinematic) {
					pausedRigidbodies.Add(new RigidbodyPause(r));
				}
			}
		} else {
			foreach (RigidbodyPause r in pausedRigidbodies)
				r.Resume();
			pausedRigidbodies.Clear();
		}
    }
    
    private static void Pause(bool pause, bool fade)
    {
    	// Returns before any fade; the counter set by the caller stays, and Start applies the pause.
    	if (pause && !started) { // pause after start
			pauseAfterStart = true;
			return;	
		}
    	
		if (fade) {
			// don't rely on Time.timescale as game can be paused by setting timescale to 0
			if (pause) {
	    		GUIManager.Fade.Start(0.5f, 0.5f, 0.0f);
			} else {
	    		GUIManager.Fade.Start(0.0f, 0.5f);
			}
		}
		
		// scripts
    	PauseScripts(pause); 
		
		// rigidbodies
		PauseRigidbodies(pause);
    }
    
    /// <summary>
    /// After removal, the next resume neither re-enables the script nor calls Pause(false) on it.
    /// </summary>
    public static void RemovePausedScript(MonoBehaviour mb)
    {
    	if (pausedScripts.Contains(mb)) {
    		pausedScripts.Remove(mb);	
    	}
    }
    
    public static void TogglePause(bool fade)
    {
    	// Toggling discards the nesting depth: from depth 3 one toggle resumes fully, and from 0
    	// it pauses at depth 1.
    	if (paused > 0) {
			paused = 0;
			Pause(false, fade);
		} else {
			paused = 1;
			Pause(true, fade);
		}
    }
    
    public static void PauseGame(bool fade)
    {
		// Only the first call pauses; later calls deepen the count. For example, two calls leave
		// depth 2 and need two ResumeGame calls.
		if (paused > 0) {
			paused++;
		} else {
			paused = 1;
			Pause(true, fade);
		}
    }
    
    public static void ResumeGame(bool fade)
    {
    	// Extra resumes at depth 0 are ignored, so the counter never goes negative.
    	if (paused == 0) return;
    	
		paused--;
    	if (paused > 0) return;
    	
    	paused = 0;
		Pause(false, fade);
    }
    
    public static bool Paused 
    { 
    	get { return paused > 0; }
	}
	
	public static Vector3 LowPassFilterAccelerometer()
	{
		// Time.time stays the same within a frame, so repeated calls in one frame return one
		// filtered value instead of filtering twice.
		if (accelerationSampleTime == Time.time) {
			return lowPassValue;
		}
			
		// Example: a filtered 0 and a raw 1 give about 0.167, then about 0.306 on the next frame
		// if the raw value stays at 1.
		lowPassValue = Vector3.Lerp (lowPassValue, Input.acceleration, lowPassFilterFactor);
		accelerationSampleTime = Time.time;
		return lowPassValue;
	}
	
	private static void InitProfile()
	{
		// A missing index selects profile 1; a stored 0 is used as it is.
		int activeProfileIndex = PlayerPrefs.GetInt(KEY_ACTIVE_PROFILE_INDEX, -1);
		if (activeProfileIndex == -1) activeProfileIndex = 1;
		playerProfile = new PlayerProfile(activeProfileIndex);
		playerProfile.Load();
	}
	
	/// <summary>
	/// Expects a profile already loaded through Profile, since the current one is saved before the
	/// new index is stored and loaded.
	/// </summary>
	public static void SwitchToProfile(int index)
	{
		playerProfile.Save();
		PlayerPrefs.SetInt(KEY_ACTIVE_PROFILE_INDEX, index);
		playerProfile = new PlayerProfile(index);
		playerProfile.Load();
	}

    void Awake() 
    {	
    	instance = this;

    	godModeFlag = PlayerPrefs.GetInt(KEY_GOD_MODE, 0);
    	masterWeaponsFlag = PlayerPrefs.GetInt(KEY_MASTER_WEAPONS, 0);
    	
    	// Statics outlive scene loads, so each new scene's manager resets start, finish and time
    	// state here; the pause counter is settled in Start instead.
    	started = false;
    	gameFinished = false;
    	gameFinishedOK = false;
    	gameTime = fixedGameTime = 0.0f;
    	
		inputManager.Init(this);
		
		SetGraphicsQuality();
    }
	
	// previous level served as temp variable, pass target level also for levels that dont look up the previous level,
	// level is then known for all levels
	private static string prevLevel = string.Empty;
    
    public static string PrevLevel {
		get { return prevLevel; } // previous level used as temp variable, can be different from the name of previuosly loaded level
		set { prevLevel = value; }
    }
    

	private static string prevLevelEntry = string.Empty;

    public static string PrevLevelEntry {
		get { return prevLevelEntry; }
		set { prevLevelEntry = value; }
    }
    
    private static PlayerProfile playerProfile = null;
    
    public static PlayerProfile Profile { 
		get {
			if (playerProfile == null) {
				InitProfile();
			}
			return playerProfile;
		}
    }

    void Start()
    {
		HeartBeat.Create();
		PushNotifications.Init();
		NagManager.Init();
		TapjoyProxy.Init();
    	
    	// An audio manager already in the scene is reused; otherwise one is made from the prefab.
    	if (AudioManager == null) {
    		CreateAudioManager();
    	}
    	
    	// Gameplay is started before started is set, so a deferred pause below freezes the state
    	// that exists after gameplay start.
    	if (Gameplay != null) {
	        Gameplay.StartGameplay();
		}

		started = true;
		// Applies a pause asked for before Start and not resumed since, keeping its count for
		// ResumeGame; a pause left from an earlier scene is cleared.
		if (pauseAfterStart && paused > 0) {
			Pause(true, false);
		} else {
			paused = 0;
		}
		pauseAfterStart = false;
		
		// lowpassfilter init
		lowPassValue = Input.acceleration;
		
		CameraEffects fx = CameraEffects; 
		if (fx != null) {
			fx.Fade.FadeIn(1.0f);
		}
    }
    
    void Update() 
    {
    	// GameManager is in notPausedTypes, so it keeps updating during pause and checks the
    	// counter itself.
    	if (paused > 0) {
    		if (updateTimeDuringPause) // for HUD time update, so the timer is running also during pause
    			gameTime += Time.deltaTime;
    		return;
    	}
    	
    	gameTime += Time.deltaTime;
    }
    
    void FixedUpdate()
    {
    	if (paused > 0) {
    		if (updateTimeDuringPause) // for HUD time update, so the timer is running also during pause
    			fixedGameTime += Time.fixedDeltaTime;
    		return;
    	}
    	
    	fixedGameTime += Time.fixedDeltaTime;
    }
    
    public static float GameTime 
    { 
    	get { return gameTime; }
    }
    
    public static float FixedGameTime 
    { 
    	get { return fixedGameTime; }
    }
    
    /// <summary>
    /// Example: godMode None with flag 1 gives true; godMode Off gives false whatever the flag.
    /// </summary>
    private static bool GetDevOption(DevOption option, int flag)
    {
    	if (option == DevOption.On) return true;
    	if (option == DevOption.Off) return false;
    	return (flag != 0);
    }
    
    public static bool GodMode
    {
    	get {
    		return GetDevOption(Instance.godMode, Instance.godModeFlag);
    	}
    }
    
    public static int GodModeFlag
    {
    	get { return Instance.godModeFlag; }
    	// Persisted so it survives restarts; GodMode can still be forced by the inspector
    	// override.
    	set { 
    		Instance.godModeFlag = value;
    		PlayerPrefs.SetInt(KEY_GOD_MODE, value);
    	}
    }
    
    public static bool MasterWeapons
    {
    	get {
    		return GetDevOption(Instance.masterWeapons, Instance.masterWeaponsFlag);
    	}
    }
    
    public static int MasterWeaponsFlag
    {
    	get { return Instance.masterWeaponsFlag; }
    	set { 
    		Instance.masterWeaponsFlag = value;
    		PlayerPrefs.SetInt(KEY_MASTER_WEAPONS, value);
    	}
    }

	public static void LoadLevel(string levelName)
	{
		// Kept in a static because the load happens later in LoadLevelFadeFinished, after a
		// one-second fade-out.
		nextLevelName = levelName;
		
		CameraEffects fx = CameraEffects;
		if (fx != null) {
			// The load runs only when the fade reports completion; without camera effects the
			// level loads at once.
			fx.Fade.finishedCallback += LoadLevelFadeFinished; // to force destroy audiomanager
			fx.Fade.FadeOut(1.0f);
		}
		else
			LoadLevelFadeFinished();
	}

	private static void LoadLevelFadeFinished()
	{
		if (AudioManager != null && AudioManager.forceDestroyOnLoad) { // fix during fade background track continued
			GameObject.Destroy(AudioManager.gameObject);
		}
		
		// LoadingScreen decides from the current and target scenes whether to route through the
		// loading scene, which reads the target from LoadingScreen.nextLevelName.
		if (LoadingScreen.ShowLoadingScreen(Application.loadedLevelName, nextLevelName)) {
			// load acesptable loading screen for current level
			LoadingScreen.nextLevelName = nextLevelName;
			Application.LoadLevel(LOADING_SCREEN_LEVEL_NAME);
		} else {
			Application.LoadLevel(nextLevelName);
		}
	}
	
	public static LoadLevelCallback LoadLevelCallback {
		get { return loadLevelCallback; }
		set { loadLevelCallback = value;}
	}
	
	public static InputManager InputManager {
		get { return Instance.inputManager; }
	}
	
	public static GUIManager GUIManager {
    	get {
    		if (guiManager == null) {
    			guiManager = FindObjectOfType(typeof(GUIManager)) as GUIManager;
    		}
    		return guiManager;
    	}
    }
    
    public static AudioManager AudioManager {
    	get {
    		if (audioManager == null) {
    			audioManager = FindObjectOfType(typeof(AudioManager)) as AudioManager;
    		}
    		return audioManager;
    	}
    }
    
    private void CreateAudioManager() 
    {
    	if (audioManagerPrefab != null) {
    		// The new instance is cached directly. Without a prefab, AudioManager stays null.
    		audioManager = Instantiate(audioManagerPrefab) as AudioManager;
    		audioManager.dontDestroyOnLoad = true;
    	}
    }
    
   public static CameraControl CameraScript {
    	get {
    		if (cameraScript == null) {
    			cameraScript = FindObjectOfType(typeof(CameraControl)) as CameraControl;
    		}
    		return cameraScript;
    	}
    } 
    
    /// <summary>
    /// Gets the camera effects.
    /// </summary>
    /// <returns>
    /// The camera effects, or null if no such script is attached to the assigned main camera.
    /// </returns>
    public static CameraEffects CameraEffects {
    	get {
    		if (CameraScript != null) {
    			return CameraScript.CameraEffects;
    		} else {
	    		// species (Monster truck) use CameraMovement
	    		CameraMovement camera = FindObjectOfType(typeof(CameraMovement)) as CameraMovement;
				return (camera != null) ? camera.CameraEffects : null;    			
    		}
    	}
    }
    
    public static Transform CameraTarget
    {
    	get { return cameraTarget; }
    	set { cameraTarget = value; }
    }
    
    public static GameData Data {
    	get { return Instance.gameData; }
    }
    
    void SetGraphicsQuality()
    {
		// Indices refer to the project's quality list: Old uses 0, Current uses 4, and anything
		// else uses 5. Passing true applies expensive changes immediately.
		GraphicsQualityDeviceGeneration generation = GraphicsQualityManager.DeviceGeneration;
		
		if (generation == GraphicsQualityDeviceGeneration.Old) {
			QualitySettings.SetQualityLevel(0, true);
		} else if (generation == GraphicsQualityDeviceGeneration.Current) {
			QualitySettings.SetQualityLevel(4, true);
		} else { // future
			QualitySettings.SetQualityLevel(5, true);
		}
    }
  
    // server side requests (stats collection) for game analytics
    public static void SendPostData(string url, string postData) {
    	// Runs on the manager found by Instance, so a GameManager must be in the scene. A call
    	// with exactly one data string binds here; more strings bind to the params overload.
    	Instance.StartCoroutine(SendPostDataCoroutine(url, postData));
    }
    
    private static IEnumerator SendPostDataCoroutine(string url, string postData) {
		Debug.Log("sending post data: " + url + "&" + postData);
				
    	WWWForm wwwForm = new WWWForm(); 
		// Splits on '&' and then '='; each pair must give exactly two parts. For example,
		// "a=1&b=&c=x=y" adds only a=1 and logs b= and c=x=y as errors.
		string[] tokens = postData.Split(new string[] {"&"}, StringSplitOptions.RemoveEmptyEntries); // remove empty = for last token - url&
			
		for (int i = 0; i < tokens.Length; ++i) {
			string[] t = tokens[i].Split(new string[] {"="}, StringSplitOptions.RemoveEmptyEntries); // for v format
				
			if (t.Length == 2) {
				wwwForm.AddField(t[0], t[1]);
			} else {
				Debug.Log("SendPostData error: invalid parameters number: " + tokens[i]);
			}							
		}
				
		WWW www = new WWW(url, wwwForm);
    	// Waits for the request to finish; the response is not inspected.
    	yield return www; 
    }
    
    public static void SendPostData(string url, params string[] postData)
    {
    	Instance.StartCoroutine(SendPostDataCoroutine(url, postData));
    }
    
    /// <summary>
    /// Reads names at even indices with each value right after, so postData must hold an even
    /// number of strings. Values are added unchanged, so they may contain '&amp;' or '='.
    /// </summary>
    private static IEnumerator SendPostDataCoroutine(string url, params string[] postData)
    {
		WWWForm wwwForm = new WWWForm();
		
		int i = 0;
		while (i < postData.Length) {
			wwwForm.AddField(postData[i], postData[i+1]);
			Debug.Log("sending post data: " + url + "&" + postData[i] + postData[i + 1]);
			i += 2;
		}
		
		WWW www = new WWW(url, wwwForm); 
		yield return www;
    }
}
