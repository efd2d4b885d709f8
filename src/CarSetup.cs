/*
 * Keeps one car's chosen parts and upgrade levels for a player profile, stores them in PlayerPrefs
 * under keys built from the profile prefix, car number and enum name, and builds the car's
 * GameObject from Resources prefabs. The constructor resets to defaults and then loads, so saved
 * values overlay the defaults, and Save must be called to write changes back. Part selections feed
 * GetFilename, and the CarPart indexer loads the resulting resource paths lazily into loadedParts.
 * CreateCar then attaches those prefabs, applies the material and passes normalized progress to
 * the car. The static ghost builders ignore the stored selection and pick random or fixed parts.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarSetup
{
	const string KEY_CAR = "Car_";
	
	public const int maxCarProgress = 5;
	
	public const int maxNitro = 10;
	
	/// <summary>
	/// Prepended to every PlayerPrefs key, so each profile keeps separate values for the same car.
	/// </summary>
	string profilePrefix;
	
	int carNumber;
	
	/// <summary>
	/// Selected variant index per part slot; GetFilename reads these six slots by fixed index (0
	/// front, 1 middle, 2 back, 3 wheels, 5 material).
	/// </summary>
	int[] parts;
	
	/// <summary>
	/// Cache of assets loaded from Resources, one slot per part; a null slot is loaded again on the
	/// next indexer access.
	/// </summary>
	Object[] loadedParts;
	
	/// <summary>
	/// Upgrade levels indexed by CarProgress; the progress indexer clamps nitro to 0..maxNitro and
	/// the others to 0..maxCarProgress.
	/// </summary>
	int[] carProgress;
	
	public CarSetup (string profilePrefix, int carNumber)
	{
		this.profilePrefix = profilePrefix;
		
		this.carNumber = carNumber;
		
		parts = new int[6];
		
		loadedParts = new Object[parts.Length];
		
		carProgress = new int[4];
		
		// Reset runs before Load, so any key missing from PlayerPrefs falls back to zero, or to a
		// full nitro tank.
		Reset (false);
		
		Load();
	}
	
	private string GetKeyName (CarPart carPart)
	{
		// Enum values format as their names, so profile prefix "P1_", car 3 and Front give
		// "P1_Car_3_Front".
		return profilePrefix + KEY_CAR + carNumber + "_" + carPart;
	}
	
	private string GetKeyName (CarPart carPart, int carPartNumber)
	{
		// Lock-state key for one variant, e.g. "P1_Car_3_Front_2"; it is kept apart from the
		// selection key above.
		return profilePrefix + KEY_CAR + carNumber + "_" + carPart + "_" + carPartNumber;
	}
	
	private string GetKeyName (CarProgress carProgress)
	{
		return profilePrefix + KEY_CAR + carNumber + "_" + carProgress;
	}
	
	public void Reset (bool lockParts)
	{
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = 0;
		}
		
		for (int i = 0; i < carProgress.Length; i++)
		{
			carProgress[i] = 0;
		}
	
		// Nitro starts full while every other value starts at zero.
		carProgress[(int)CarProgress.Nitro] = maxNitro;
		
		// Locking writes PlayerPrefs at once, while the zeroed selection and progress stay in
		// memory until Save.
		if (lockParts)
			LockParts (true);
	}
	
	public void LockParts (bool l)
	{
		// BackWheels is not in this list, so no lock state is written for it here.
		LockParts (CarPart.Material, l);
		LockParts (CarPart.Wheels, l);

		LockParts (CarPart.Front, l);
		LockParts (CarPart.Middle, l);
		LockParts (CarPart.Back, l);
	}

	public void LockParts (CarPart carPart, bool l)
	{
		// The number of variants comes from the car's CarPartInfo array, and each listed variant
		// gets its own key.
		CarPartInfo[] partsInfo = GameManager.Data.GetCarPartsInfo (carNumber, carPart);
		
		for (int i = 0; i < partsInfo.Length; i++)
		{
			LockPart (carPart, i, l);
		}
	}

	public bool IsPartLocked (CarPart carPart, int carPartNumber)
	{
		// A missing key reads as 0, so every variant counts as locked until LockPart stores 1.
		return PlayerPrefs.GetInt (GetKeyName (carPart, carPartNumber), 0) == 0;
	}
	
	public void LockPart (CarPart carPart, int carPartNumber, bool l)
	{
		// Stores 0 for locked and 1 for unlocked without calling PlayerPrefs.Save. Achievements
		// are notified on every call, including each step of LockParts.
		PlayerPrefs.SetInt (GetKeyName (carPart, carPartNumber), l ? 0 : 1);
		
		Achievements.CarUpgraded (carNumber);
	}
	
	public void Load ()
	{
		for (int i = 0; i < parts.Length; i++)
		{
			// The index is cast to CarPart and CarProgress, so every key is read only if those
			// enums run 0..5 and 0..3; the current value serves as the fallback when a key is
			// absent.
			parts[i] = PlayerPrefs.GetInt (GetKeyName ((CarPart)i), parts[i]);
		}
		
		for (int i = 0; i < carProgress.Length; i++)
		{
			carProgress[i] = PlayerPrefs.GetInt (GetKeyName ((CarProgress)i), carProgress[i]);
		} 
	}
	
	public void Save ()
	{
		for (int i = 0; i < parts.Length; i++)
		{
			PlayerPrefs.SetInt (GetKeyName ((CarPart)i), parts[i]);
		}
		
		for (int i = 0; i < carProgress.Length; i++)
		{
			PlayerPrefs.SetInt (GetKeyName ((CarProgress)i), carProgress[i]);
		}
		
		// Flushes PlayerPrefs to disk after all keys are written.
		PlayerPrefs.Save();
	}
	
	public int CarNumber { get { return carNumber; } }

	public Object this[CarPart carPart]
	{
		get
		{
			// A failed load leaves the slot null, so the load is tried again on each access.
			if (loadedParts[(int)carPart] == null)
			{
				loadedParts[(int)carPart] = Resources.Load(GetFilename (carPart));
			}
			
			return loadedParts[(int)carPart];
		}
	}
	
	public bool IsCarPartActive (CarPart carPart, int carPartNumber)
	{
		return parts[(int)carPart] == carPartNumber;
	}
	
	public Object ChangeCarPart (CarPart carPart, int carNumber, int carPartNumber)
	{
		// Selecting the number that is already chosen changes nothing and returns the cached
		// asset.
		if (parts[(int)carPart] != carPartNumber)
		{	
			parts[(int)carPart] = carPartNumber;
		
			// Only a slot that is already cached is reloaded, using the carNumber argument for the
			// path. An unloaded slot stays null and is returned as null, and the indexer later
			// loads the new selection using the field carNumber.
			if (loadedParts[(int)carPart] != null)
			{
				loadedParts[(int)carPart] = 
					Resources.Load (GetFilename (carPart, carNumber, carPartNumber));
			}
		}
		
		return loadedParts[(int)carPart];
	}
	
	static string GetPath (CarPart carPart, int carNumber)
	{
		// The car number is appended after a literal 0, e.g. car 3 gives "Cars/Car_03/" and car 12
		// gives "Cars/Car_012/".
		string path = "Cars/Car_0" + carNumber + "/";
		
		switch (carPart)
		{
			case CarPart.Front:
			{
				return path + "Front";
			}
			
			case CarPart.Middle:
			{
				return path + "Middle";
			}
			
			case CarPart.Back:
			{
				return path + "Back";
			}
			
			case CarPart.Wheels:
			{
				return path + "Wheels";
			}
			
			case CarPart.BackWheels:
			{
				// Back wheels live in a subfolder of the wheels folder.
				return path + "Wheels/back";
			}
			
			case CarPart.Material:
			{	
				return path + "Material";
			}
			
			default:
			{
				Debug.Log ("CarSetup.GetPath: unknown car part type: " + carPart);
				return string.Empty;
			}
		}
	}
	
	string GetFilename (CarPart carPart)
	{
		string path = GetPath (carPart, carNumber);
		
		switch (carPart)
		{
			case CarPart.Front:
			{	
				// With car 3 and parts[0] = 2 this yields "Cars/Car_03/Front/front2".
				return path + "/front" + parts[0];
			}
			
			case CarPart.Middle:
			{	
				return path + "/middle" + parts[1];
			}
			
			case CarPart.Back:
			{	
				return path + "/back" + parts[2];
			}
			
			case CarPart.Wheels:
			{
				return path + "/wheels" + parts[3];
			}
			
			case CarPart.BackWheels:
			{
				// Back wheels reuse the wheels selection in parts[3], e.g.
				// "Cars/Car_03/Wheels/back/wheels1".
				return path + "/wheels" + parts[3];
			}
			
			case CarPart.Material:
			{
				// Material names repeat the car number without the leading zero, e.g.
				// "Cars/Car_03/Material/Car_3_1".
				return path + "/Car_" + carNumber + "_" + parts[5];
			}
			
			default:
			{
				Debug.Log ("CarSetup.GetFilename: unknown car part type: " + carPart);
				return string.Empty;
			}
		}
	}
	
	static string GetFilename (CarPart carPart, int carNumber, int carPartNumber)
	{
		// Builds the same paths as the instance overload, but from an explicit car and variant
		// instead of the stored selection.
		string path = GetPath (carPart, carNumber);
		
		switch (carPart)
		{
			case CarPart.Front:
			{	
				return path + "/front" + carPartNumber;
			}
			
			case CarPart.Middle:
			{	
				return path + "/middle" + carPartNumber;
			}
			
			case CarPart.Back:
			{	
				return path + "/back" + carPartNumber;
			}
			
			case CarPart.Wheels:
			{
				return path + "/wheels" + carPartNumber;
			}
			
			case CarPart.BackWheels:
			{
				return path + "/wheels" + carPartNumber;
			}
			
			case CarPart.Material:
			{
				return path + "/Car_" + carNumber + "_" + carPartNumber;
			}
			
			default:
			{
				Debug.Log ("CarSetup.GetFilename: unknown car part type: " + carPart);
				return string.Empty;
			}
		}
	}
	
	void AddCarPart (CarPart carPart, ZombieOne car)
	{
		// Resolved through the caching indexer; an asset that fails to load or is not a GameObject
		// yields null.
		GameObject prefab = this[carPart] as GameObject;
		
		if (prefab == null)
		{
			// A car without its own back-wheel prefab gets a second copy of its front wheels.
			if (carPart == CarPart.BackWheels)
			{
				prefab = this[CarPart.Wheels] as GameObject;
				
				if (prefab == null)
					return;
			}
			else
			{
				return;
			}
		}
		
		AddCarPart (carPart, car, prefab);
	}
	
	static void AddCarPart (CarPart carPart, ZombieOne car, GameObject prefab)
	{
		Vector3 localPosition = Vector3.zero;
		
		// Wheel offsets map the car's 2D positions onto local Y and Z, e.g. fWheelPos (1.5, 0.3)
		// gives (0, 0.3, 1.5). Body parts sit at the base origin.
		if (carPart == CarPart.Wheels)
		{
			localPosition = new Vector3 (0f, car.fWheelPos.y, car.fWheelPos.x);
		}
		else if (carPart == CarPart.BackWheels)
		{
			localPosition = new Vector3 (0f, car.rWheelPos.y, car.rWheelPos.x);
		}
		
		GameObject go = Object.Instantiate (prefab) as GameObject;
		// Registers the instance on the car so SetMaterial and UpdateCarPart can find it later.
		car[carPart] = go;
		go.transform.parent = car.transform;
		// Set after parenting so the offset is relative to the car base.
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
	}
	
	static void AddRandomCarPart (CarPart carPart, ZombieOne car, int carNumber, CarPartInfo[] carParts)
	{
		if (carParts.Length == 0)
			return;
		
		// The upper bound is exclusive, so the index always names a variant in the array.
		int index = Random.Range (0, carParts.Length);
		GameObject prefab = Resources.Load (GetFilename (carPart, carNumber, index)) as GameObject;
		
		if (prefab != null)
		{
			AddCarPart (carPart, car, prefab);
		}
		
		// Back wheels use the same random index so both axles match, and they fall back to the
		// front-wheel prefab when no back variant loads.
		if (carPart == CarPart.Wheels)
		{
			GameObject wheelsPrefab = Resources.Load (GetFilename (CarPart.BackWheels, carNumber, index)) as GameObject;
			
			if (wheelsPrefab == null)
			{
				wheelsPrefab = prefab;
			}
		
			AddCarPart (CarPart.BackWheels, car, wheelsPrefab);
		}
	}
	
	public void UpdateCarPart (CarPart carPart, ZombieOne car)
	{
		GameObject prefab = this[carPart] as GameObject;
		
		if (prefab == null)
		{
			if (carPart == CarPart.BackWheels)
			{
				prefab = this[CarPart.Wheels] as GameObject;
				
				if (prefab == null)
					return;
			}
			else
			{
				return;
			}
		}
		
		// The registered part object stays as a container and only its children are swapped, so
		// references to it stay valid.
		GameObject go = car[carPart];
		
		if (go == null)
			return;
			
		Renderer renderer = go.GetComponentInChildren<Renderer>();
		
		// Hides the old mesh at once, since Object.Destroy takes effect only at the end of the
		// frame.
		if (renderer != null)
			renderer.enabled = false;
		
		foreach (Transform child in go.transform)
		{
			if (child == go.transform)
				continue;
			
			Object.Destroy (child.gameObject);
		}
		
		GameObject newPart = Object.Instantiate (prefab) as GameObject;
		
		if (newPart != null)
		{			
			newPart.transform.parent = go.transform;
			newPart.transform.localPosition = Vector3.zero;
			newPart.transform.localRotation = Quaternion.identity;
		
			renderer = newPart.GetComponentInChildren<Renderer>();
			
			if (renderer != null && carNumber != 1)
			{
				// For every car except number 1, the new part takes the material of the first
				// renderer under the car, so it matches the body paint.
				renderer.sharedMaterial = car.GetComponentInChildren<Renderer>().sharedMaterial;
			}
		}
	}
	
	public void SetMaterial (ZombieOne car)
	{
		SetMaterial (car, carNumber, this[CarPart.Material] as Material);
	}
	
	static void SetMaterial (ZombieOne car, int carNumber, Material material)
	{
		if (material == null)
			return;
		
		// Car 1 keeps its parts' own materials; only its base renderer is changed below.
		if (carNumber != 1)
		{	
			List<GameObject> objectsToChangeMaterial = new List<GameObject>();
			
			objectsToChangeMaterial.Add (car[CarPart.Front]);
			objectsToChangeMaterial.Add (car[CarPart.Middle]);
			objectsToChangeMaterial.Add (car[CarPart.Back]);
			objectsToChangeMaterial.Add (car[CarPart.Wheels]);
			objectsToChangeMaterial.Add (car[CarPart.BackWheels]);
			
			foreach (GameObject part in objectsToChangeMaterial)
			{
				// A part whose prefab failed to load is missing from the car.
				if (part == null)
					continue;
				
				MeshRenderer[] renderers = part.GetComponentsInChildren<MeshRenderer>();
			
				foreach (MeshRenderer renderer in renderers)
				{
					renderer.sharedMaterial = material;
				}
			}
		}
		
		// The base body receives the material for every car number.
		car.gameObject.renderer.sharedMaterial = material;
	}
	
	static void SetRandomMaterial (ZombieOne car, int carNumber, CarPartInfo[] materialsInfo)
	{
		if (materialsInfo.Length == 0)
			return;
		
		int index = Random.Range (0, materialsInfo.Length);
		
		// Picks its own random index, so the material is chosen independently of the parts.
		SetMaterial (car, carNumber, Resources.Load (GetFilename (CarPart.Material, carNumber, index)) as Material);
	}
	
	public GameObject CreateCar (Vector3 position, Quaternion rotation)	
	{
		// The base prefab path follows the same Car_0 pattern as GetPath, e.g. car 3 loads
		// "Cars/Bases/Car_03".
		GameObject player = GameObject.Instantiate (
			Resources.Load ("Cars/Bases/Car_0" + carNumber), 
			position,
			rotation) as GameObject;
			
		ZombieOne car = player.GetComponent<ZombieOne>();
		
		
		// Parts are attached before SetMaterial so that the material reaches them as well.
		AddCarPart (CarPart.Front, car);
		AddCarPart (CarPart.Middle, car);
		AddCarPart (CarPart.Back, car);
		
		AddCarPart (CarPart.Wheels, car);
		AddCarPart (CarPart.BackWheels, car);
		SetMaterial (car);

		// Progress is passed normalized to 0..1, e.g. speed level 3 of 5 gives 0.6.
		car.PrepareCar (GetProgress (CarProgress.Acceleration), GetProgress (CarProgress.Speed), GetProgress (CarProgress.Handling));
		
		// Runs last because it moves the whole hierarchy, attached parts included, to the blob
		// shadow layer.
		GameManager.Data.CreateBlobShadow (player);
		
		return player;
	}
	
	public static GameObject CreateRandomMenuGhost (Vector3 position, Quaternion rotation)	
	{
		// No seed is set here, so each call can yield a different car and different parts.
		int carIndex = Random.Range (0, GameManager.Data.carsInfo.Length);

		CarInfo carInfo = GameManager.Data.carsInfo[carIndex];

		GameObject player = GameObject.Instantiate (
			Resources.Load ("Cars/Bases/Car_0" + carInfo.carNumber), 
			position,
			rotation) as GameObject;
		
		ZombieOne car = player.GetComponent<ZombieOne>();

		AddRandomCarPart (CarPart.Front, 	 car, carInfo.carNumber, carInfo.front);
		AddRandomCarPart (CarPart.Middle, 	 car, carInfo.carNumber, carInfo.middle);
		AddRandomCarPart (CarPart.Back, 	 car, carInfo.carNumber, carInfo.back);
		AddRandomCarPart (CarPart.Wheels,	 car, carInfo.carNumber, carInfo.wheels);

		SetRandomMaterial (car, carInfo.carNumber, carInfo.material);
		car.PrepareMenuTruck ();

		return player;
	}
	
	public static GameObject CreateRandomGhost (Vector3 position, Quaternion rotation)	
	{
		// same ghost for every jobs with the same index
		Random.seed = Application.loadedLevel;
		
		// Because of the seed above, the car, parts and material chosen below repeat for the same
		// level. The seed also fixes the sequence for every later UnityEngine.Random call.
		int carIndex = Random.Range (0, GameManager.Data.carsInfo.Length);

		CarInfo carInfo = GameManager.Data.carsInfo[carIndex];

		GameObject player = GameObject.Instantiate (
			Resources.Load ("Cars/Bases/Car_0" + carInfo.carNumber), 
			position,
			rotation) as GameObject;
		
		ZombieOne car = player.GetComponent<ZombieOne>();

		AddRandomCarPart (CarPart.Front, 	 car, carInfo.carNumber, carInfo.front);
		AddRandomCarPart (CarPart.Middle, 	 car, carInfo.carNumber, carInfo.middle);
		AddRandomCarPart (CarPart.Back, 	 car, carInfo.carNumber, carInfo.back);
		AddRandomCarPart (CarPart.Wheels,	 car, carInfo.carNumber, carInfo.wheels);

		SetRandomMaterial (car, carInfo.carNumber, carInfo.material);
		car.PrepareGhost ();

		return player;
	}
	
	public static GameObject CreateDefaultGhost (Vector3 position, Quaternion rotation)	
	{
		GameObject ghostPrefab = Resources.Load ("Cars/Ghost/Ghost") as GameObject;

		GameObject player = GameObject.Instantiate (ghostPrefab, position, rotation) as GameObject;
		
		ZombieOne car = player.AddComponent<ZombieOne>();
		
		// Iterating a Transform visits its direct children. Those behind the origin on local Z
		// become back wheels and the rest become front wheels, and when several qualify the last
		// one visited fills the slot.
		foreach (Transform child in player.transform)
		{
			if (child == player.transform)
				continue;
			
			Vector3 position2 = child.localPosition;
			
			if (position2.z < 0f)
			{
				car[CarPart.BackWheels] = child.gameObject;
			}
			else
			{
				car[CarPart.Wheels] = child.gameObject;
			}
		}
		
		car.PrepareGhost ();

		return player;
	}
	
	public int this[CarProgress progress]
	{
		get
		{
			return carProgress[(int)progress];
		}
		set
		{
			if (progress == CarProgress.Nitro)
			{
				// E.g. setting nitro to 12 stores 10, and setting speed to -1 stores 0.
				carProgress[(int)CarProgress.Nitro] = Mathf.Clamp (value, 0, maxNitro);
			}
			else
			{
				carProgress[(int)progress] = Mathf.Clamp (value, 0, maxCarProgress);
			}
		}
	}
	
	public float GetProgress (CarProgress progress)
	{
		if (progress == CarProgress.Nitro)
			return (float)this[CarProgress.Nitro] / maxNitro;
		
		return (float)this[progress] / maxCarProgress;
	}
	
	public bool CanUpgrade (CarProgress progress)
	{
		if (progress == CarProgress.Nitro)
			return this[CarProgress.Nitro] < maxNitro;
		
		return this[progress] < maxCarProgress;
	}
	
	public void Upgrade (CarProgress progress)
	{
		if (CanUpgrade (progress))
		{
			if (progress == CarProgress.Nitro)
			{
				// Nitro is refilled to full in one step rather than by one unit.
				this[CarProgress.Nitro] = maxNitro;
			}
			else
			{
				// Goes through the clamping setter, and CanUpgrade has already ensured the level
				// is below the cap. Nothing is saved here.
				this[progress]++;
				Achievements.CarUpgraded (this);
			}
		}
	}
	
	public void FullUpgrade()
	{
		// Nitro is left unchanged, and the caller must call Save to persist the result.
		this[CarProgress.Acceleration] = maxCarProgress;
		this[CarProgress.Speed] = maxCarProgress;
		this[CarProgress.Handling] = maxCarProgress;
		
		Achievements.CarUpgraded (carNumber);
	}

	public bool IsFullyUpgraded
	{
		get
		{
			return this[CarProgress.Acceleration] == maxCarProgress 
				&& this[CarProgress.Speed] == maxCarProgress 
				&& this[CarProgress.Handling] == maxCarProgress;
		}
	}

	public bool OutOfNitro
	{
		get
		{
			// Only zero counts as empty; the setter keeps the value from going below zero.
			return this[CarProgress.Nitro] == 0;
		}
	}
}
