/*
 * Serializable data types edited in the Unity inspector: effect and gadget references for a car,
 * price and unlock data for each part variant and each car, trick labels and level rewards.
 * CarInfo maps a CarPart to its variant array and normalizes its base stats to the range 0 to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class CarComponents
{
	public ParticleSystem grass;
	
	public ParticleSystem sand;
	
	public ParticleSystem crystal;
	
	public ParticleSystem reBirth1;
	
	public ParticleSystem reBirth2;
	
	public Wings wings;
	
	public Spring spring;
	
	public Rockets rockets;
	
	public Rockets jetPack;
}

[Serializable]
public class CarPartInfo
{
	public LockID lockID;
	/// <summary>
	/// The value 100 applies to any variant whose fields are not set in the inspector.
	/// </summary>
	public int cashPrice = 100;
	public int screwsPrice = 100;
	public int minLevel = 100;
}

[Serializable]
public class CarInfo
{
	/// <summary>
	/// Same cap as CarSetup.maxCarProgress, so a base speed of 3 gives 0.6.
	/// </summary>
	const int maxProgress = 5;
	
	public int carNumber;
	
	public LockID lockID;

	public int speed;
	public int acceleration;
	public int handling;
	
	public int cashPrice = 100;
	public int screwsPrice = 100;
	
	public int minLevel = 100;

	/// <summary>
	/// Arrays start empty rather than null, so a default CarInfo returns arrays that can be
	/// iterated and have a Length.
	/// </summary>
	public CarPartInfo[] material = new CarPartInfo[0];
	public CarPartInfo[] wheels = new CarPartInfo[0];
	public CarPartInfo[] front = new CarPartInfo[0];
	public CarPartInfo[] middle = new CarPartInfo[0];
	public CarPartInfo[] back = new CarPartInfo[0];

	public float SpeedProgress
	{
		get { return (float)speed / CarInfo.maxProgress; }
	}
	
	public float AccelerationProgress
	{
		get { return (float)acceleration / CarInfo.maxProgress; }
	}
	
	public float HandlingProgress
	{
		get { return (float)handling / CarInfo.maxProgress; }
	}
	
	public CarPartInfo[] GetPartsInfo (CarPart carPart)
	{
		switch (carPart)
		{
		case CarPart.Material:
			return material;
		case CarPart.Wheels:
			return wheels;
		case CarPart.Front:
			return front;
		case CarPart.Middle:
			return middle;
		case CarPart.Back:
			return back;
		}
		
		// Any other value, such as BackWheels, ends here and gets a new empty array.
		Debug.Log ("CarInfo.GetPartsInfo: unknown car part type: " + carPart);
		return new CarPartInfo[0];
	}
}

[Serializable]
public class TrickDescriptor
{
	public TrickType type;
	public string translate = string.Empty;
}

[Serializable]
public class LevelReward
{
	public int coins;
	public int screws;

	public LevelReward (int coins, int screws)
	{
		this.coins = coins;
		this.screws = screws;
	}

	/// <summary>
	/// Every Empty request returns this one shared instance.
	/// </summary>
	static LevelReward empty = new LevelReward(0, 0);
	public static LevelReward Empty { get { return empty; } }
}
