/*
 * Scene component that holds the game's design data, set in the inspector, along with the queries
 * other code runs on it. Job queries work on a stable-sorted copy of jobs, and the first and last
 * values of a pack index into that sorted order. Progress queries combine pack data with
 * PlayerProfile.Current. Car queries look up CarInfo by car number and fall back to default
 * objects when nothing matches, and the spawn helpers add blob shadows and bombs to existing
 * objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameData : MonoBehaviour
{
	public BlobShadow blobShadowPrefab;
	public Bomb bombPrefab;
	public string[] gameplayLevels = new string[0];
	public CarComponents carComponents = new CarComponents();
	public Job[] jobs = new Job[0];
	public JobsPack[] jobsPacks = new JobsPack[0];
	/// <summary>
	/// Must stay in ascending order of unlockedJobIndex, because GetJobsCount stops at the first
	/// entry above the given index.
	/// </summary>
	public JobsCount[] jobsCount = new JobsCount[]
	{
		new JobsCount (0, 1),
		new JobsCount (5, 2),
		new JobsCount (10, 3)
	};
	public TrickDescriptor[] tricks = new TrickDescriptor[0];
	public CarInfo[] carsInfo = new CarInfo[0];
	public IAPData[] inAppPurchases = new IAPData[0];
	public LevelReward[] levelRewards = new LevelReward[] { new LevelReward(0, 0) };
	public GameCenterLeaderboard[] leaderboards = new GameCenterLeaderboard[0];
	public GameCenterAchievement[] achievements = new GameCenterAchievement[]
	{
		new GameCenterAchievement (AchievementType.LevelPack1, string.Empty),
		new GameCenterAchievement (AchievementType.LevelPack2, string.Empty),
		new GameCenterAchievement (AchievementType.LevelPack3, string.Empty),
		new GameCenterAchievement (AchievementType.LevelPack4, string.Empty),
		
		new GameCenterAchievement (AchievementType.Car1, string.Empty),
		new GameCenterAchievement (AchievementType.Car2, string.Empty),
		new GameCenterAchievement (AchievementType.Car3, string.Empty),
		new GameCenterAchievement (AchievementType.Car4, string.Empty),
		new GameCenterAchievement (AchievementType.Car5, string.Empty),
		new GameCenterAchievement (AchievementType.Car6, string.Empty),
		new GameCenterAchievement (AchievementType.Car7, string.Empty),
		new GameCenterAchievement (AchievementType.Car8, string.Empty),
		
		new GameCenterAchievement (AchievementType.MaxLevel, string.Empty),
		new GameCenterAchievement (AchievementType.MoneySpent, string.Empty)
	};
	
	public int expLevelCompleted = 50;
	public int expTimeLeft = 1;
	public int expScrews = 5;
	public int expCollectables = 5;
	public int expTricks = 10;
	
	/// <summary>
	/// Indexed by the current upgrade level, with one price for each step from level 0 to 4.
	/// </summary>
	public int[] carUpgradePrice = new int[] { 100, 200, 300, 400, 500 };
		
	/// <summary>
	/// Price for each missing nitro unit.
	/// </summary>
	public int nitroPrice = 10;
	
	public Job[] SortedJobs
	{
		get
		{
			// Copies before sorting so the serialized array keeps its order; the copy and the sort
			// are repeated on every access.
			Job[] jobs = new Job[this.jobs.Length];
			this.jobs.CopyTo(jobs, 0);
			Helpers.StableSort<Job>(jobs, new JobComparer());
			return jobs;
		}
	}
	
	public Job GetJob (int index)
	{
		if (index < 0)
			return null;

		Job[] jobs = SortedJobs;
		
		if (index >= jobs.Length)
			return null;
		
		// The index is a position in sorted order, not in the serialized array.
		return jobs[index];
	}
	
	public JobsPack GetJobsPack (int packIndex)
	{
		if (packIndex < 0 || packIndex >= jobsPacks.Length)
			return new JobsPack (0, 0);
		
		return jobsPacks[packIndex];
	}

	public int GetJobsPackIndex (Job job)
	{
		Job[] jobs = SortedJobs;

		for (int i = 0; i < jobsPacks.Length; i++)
		{
			// Pack bounds are inclusive and clamped to the sorted list, e.g. first 10 and last 19
			// with 15 jobs scans 10..14.
			int first = Mathf.Max (0, jobsPacks[i].first);
			int last = Mathf.Min (jobs.Length - 1, jobsPacks[i].last);

			for (int j = first; j <= last; j++)
			{
				if (jobs[j].ID == job.ID)
					return i;
			}
		}

		// Returns -1 when no pack covers the job, and GetAutopilotPrice turns that into a price of
		// 0.
		return - 1;
	}

	public int GetJobsPackStarsCount (int packIndex)
	{
		if (packIndex < 0 || packIndex >= jobsPacks.Length)
			return 0;
		
		JobsPack jobsPack = jobsPacks[packIndex];
		
		Job[] jobs = jobsPack.Jobs;
		
		int count = 0;
		
		PlayerProfile profile = PlayerProfile.Current;
	
		for (int i = 0; i < jobs.Length; i++)
		{
			JobInfo info = profile.Jobs.GetJobInfo (jobs[i]);
			// Unfinished jobs add no stars; each finished job earns stars from its best time.
			if(info.IsFinished)
				count += jobs[i].GetStarsCount (info.BestTime);
		}
		return count;
	}
	
	public int GetJobsPackTotalScore (int packIndex)
	{
		if (packIndex < 0 || packIndex >= jobsPacks.Length)
			return 0;
		
		JobsPack jobsPack = jobsPacks[packIndex];
		
		Job[] jobs = jobsPack.Jobs;
		
		int count = 0;
		
		PlayerProfile profile = PlayerProfile.Current;
	
		for (int i = 0; i < jobs.Length; i++)
		{
			JobInfo info = profile.Jobs.GetJobInfo (jobs[i]);
			if(info.IsFinished)
				count += info.BestScore;
		}
		return count;
	}
	
	public int GetJobsCount (int lastUnlockedJob)
	{
		JobsCount jobsCount = null;

		for (int i = 0; i < this.jobsCount.Length; i++)
		{
			// With thresholds 0, 5 and 10, an input of 7 stops at 10 and uses the threshold-5
			// entry; an input below the first threshold returns 1.
			if (this.jobsCount[i].unlockedJobIndex > lastUnlockedJob)
			{
				break;
			}
			
			jobsCount = this.jobsCount[i];
		}
		
		return jobsCount == null ? 1 : jobsCount.jobsCount;
	}
	
	public int FinishedJobsPercent 
	{
		get
		{
			int count = 0;
			
			PlayerProfile profile = PlayerProfile.Current;
			
			for (int i = 0; i < jobs.Length; i++)
			{
				JobInfo info = profile.Jobs.GetJobInfo (jobs[i]);
				if(info.IsFinished)
					count++;
			}
			
			// Integer division truncates, e.g. 2 of 3 finished gives 66.
			return count * 100 / jobs.Length;
		}
	}
	
	public int GetAutopilotPrice (Job job)
	{
		int packIndex = GetJobsPackIndex (job);
		
		if (packIndex == -1)
			return 0;

		return jobsPacks[packIndex].autopilotPrice;
	}
	
	public TrickDescriptor GetTrick (TrickType trickType)
	{
		foreach (TrickDescriptor trick in tricks)
		{
			if (trick.type == trickType)
				return trick;
		}
		
		return null;
	}

	int GetCarIndex (int carNumber)
	{
		for (int i = 0; i < carsInfo.Length; i++)
		{
			if (carsInfo[i].carNumber == carNumber)
				return i;
		}

		return - 1;
	}

	public int NextCarNumber (int carNumber)
	{
		int carIndex = GetCarIndex (carNumber);

		if (carIndex == - 1)
			return carNumber;

		// Wraps around, so the next car after the last one is the first.
		carIndex = (carIndex + 1) % carsInfo.Length;

		return carsInfo[carIndex].carNumber;
	}

	public int PrevCarNumber (int carNumber)
	{
		int carIndex = GetCarIndex (carNumber);

		if (carIndex == - 1)
			return carNumber;

		// Adding Length before the modulo keeps the index non-negative, e.g. index 0 among 3 cars
		// gives 2.
		carIndex = (carIndex + carsInfo.Length - 1) % carsInfo.Length;

		return carsInfo[carIndex].carNumber;
	}

	public CarInfo GetCarInfo (int carNumber)
	{
		// Reads the car list through GameManager.Data rather than through this component's own
		// field.
		CarInfo[] carsInfo = GameManager.Data.carsInfo;
		
		foreach (CarInfo carInfo in carsInfo)
		{
			if (carInfo.carNumber == carNumber)
				return carInfo;
		}
		
		// A new CarInfo has empty part arrays, so an unknown car reports no variants.
		return new CarInfo();
	}

	public CarPartInfo[] GetCarPartsInfo (int carNumber, CarPart carPart)
	{
		return GetCarInfo (carNumber).GetPartsInfo (carPart);
	}

	public CarPartInfo GetCarPartInfo (int carNumber, CarPart carPart, int carPartNumber)
	{
		CarPartInfo[] partsInfo = GetCarPartsInfo (carNumber, carPart);
		
		// An out-of-range number gets a default part info whose prices and minimum level are 100.
		if (carPartNumber < 0 || carPartNumber >= partsInfo.Length)
			return new CarPartInfo();
		
		return partsInfo[carPartNumber];
	}

	public int GetCarUpgradePrice (CarSetup carSetup, CarProgress progress)
	{
		if (progress == CarProgress.Nitro)
		{
			// The cost of refilling the tank, e.g. nitro 4 of 10 at price 10 costs 60.
			return (CarSetup.maxNitro - carSetup[CarProgress.Nitro]) * nitroPrice;
		}
		
		// Clamped so that a maxed car maps to the last price instead of running past the array,
		// e.g. level 5 reads index 4.
		int progressIndex = Mathf.Clamp (carSetup[progress], 0, CarSetup.maxCarProgress - 1);
		
		return carUpgradePrice[progressIndex];
	}

	public IAPData GetIAPData (IAPID id)
	{
		foreach (IAPData iap in inAppPurchases)
		{
			if (iap.id == id)
			{
				return iap;
			}
		}
		
		// An unknown id gets IAPData.Dummy rather than null.
		return IAPData.Dummy;
	}

	public IAPData GetIAPData (string appStoreID)
	{
		foreach (IAPData iap in inAppPurchases)
		{
			// Matches either the store id or the debug store id.
			if (iap.appStoreID == appStoreID || iap.debugAppStoreID == appStoreID)
			{
				return iap;
			}
		}

		return IAPData.Dummy;
	}
	
	
	public void RestorePurchase (IAPID id)
	{	
		if (id >= IAPID.FullUpgrade1 && id <= IAPID.FullUpgrade12)
		{	
			// Relies on FullUpgrade1..FullUpgrade12 being consecutive enum values: FullUpgrade1 maps to car 1.
			int carNumber = id - IAPID.FullUpgrade1 + 1;

			// The live setup is reused for the current car, so the upgrade applies to the
			// in-memory copy; any other car is loaded from PlayerPrefs.
			CarSetup carSetup = PlayerProfile.Current.CurrentCar == carNumber ? 
				PlayerProfile.Current.CarSetup : 
				PlayerProfile.Current.LoadCarSetup (carNumber);
			
			carSetup.FullUpgrade();
			carSetup.Save();
		}
	}
	
	void GetUnlockedPartsIconDescriptors (int level, CarSetup carSetup, CarPart carPart, CarPartInfo[] partsInfo, string idPrefix, 
		List<UnlockIconDescriptor> descriptors)
	{
		PlayerProfile profile = PlayerProfile.Current;
		
		string atlas = "car_0" + carSetup.CarNumber;
		
		for (int i = 0; i < partsInfo.Length; i++)
		{
			CarPartInfo part = partsInfo[i];
			
			// An icon is added only for a variant whose lock ID is open in the profile, that is
			// still locked in the car's setup, and whose minimum level equals this level.
			if (profile.IsLocked (part.lockID) || 
				!carSetup.IsPartLocked (carPart, i) || 
				part.minLevel != level)
				continue;
			
			descriptors.Add (new UnlockIconDescriptor (atlas, idPrefix + Helpers.ToDigits (i, 2)));
		}
	}
	
	public UnlockIconDescriptor[] GetUnlockedItemsIconDescriptors (int level)
	{
		List<UnlockIconDescriptor> descriptors = new List<UnlockIconDescriptor>();
		
		PlayerProfile profile = PlayerProfile.Current;

		foreach (CarInfo carInfo in carsInfo)
		{
			// For the car itself the test is the opposite: the car's lock ID must still be locked
			// in the profile.
			if (profile.IsLocked (carInfo.lockID) && carInfo.minLevel == level)
			{
				descriptors.Add (new UnlockIconDescriptor ("cars", "car" + Helpers.ToDigits (carInfo.carNumber, 2)));
			}
			
			// Loads each car's setup from PlayerPrefs so that the lock state of every variant can
			// be checked.
			CarSetup carSetup = profile.LoadCarSetup (carInfo.carNumber);
			
			GetUnlockedPartsIconDescriptors (level, carSetup, CarPart.Material, 	carInfo.material, "body",	descriptors);
			GetUnlockedPartsIconDescriptors (level, carSetup, CarPart.Front, 		carInfo.front, 	  "front",  descriptors);
			GetUnlockedPartsIconDescriptors (level, carSetup, CarPart.Middle, 		carInfo.middle,   "middle", descriptors);
			GetUnlockedPartsIconDescriptors (level, carSetup, CarPart.Back, 		carInfo.back, 	  "back",	descriptors);
			GetUnlockedPartsIconDescriptors (level, carSetup, CarPart.Wheels, 		carInfo.wheels,   "wheels", descriptors);
		}
		
		return descriptors.ToArray();
	}

	public LevelReward GetLevelReward (int level)
	{
		if (level < 0)
			return LevelReward.Empty;
		
		// Levels past the end of the table reuse its last entry.
		if (level >= levelRewards.Length)
			return levelRewards[levelRewards.Length - 1];

		return levelRewards[level];
	}
	
	public void CreateBlobShadow (GameObject targetObject)
	{
		if (blobShadowPrefab == null || targetObject == null)
			return;
		
		// GetComponentsInChildren includes the root, so the target itself is moved to this layer
		// too.
		int blobShadowLayer = LayerMask.NameToLayer ("IgnoreBlobShadow");
		Transform[] transforms = targetObject.GetComponentsInChildren<Transform>();

		foreach(Transform transform in transforms)
		{
			transform.gameObject.layer = blobShadowLayer;
		}
		
		BlobShadow blobShadow = Instantiate (blobShadowPrefab) as BlobShadow;
		// The shadow is not parented; it is given the target's transform to follow.
		blobShadow.targetTransform = targetObject.transform;
	}
	
	public void CreateBomb (Transform parentTransform)
	{
		if (bombPrefab == null || parentTransform == null)
			return;
		
		Bomb bomb = Instantiate (bombPrefab, parentTransform.position, parentTransform.rotation) as Bomb;
		// Spawned at the parent's position and rotation, then parented so that it moves with the
		// parent.
		bomb.transform.parent = parentTransform;
	}
}
