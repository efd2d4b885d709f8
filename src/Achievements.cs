/*
 * Turns game progress into achievement percentages posted through GameCenterUtils. JobFinished
 * scores a jobs pack by the stars earned in it. CarUpgraded scores an unlocked car by its unlocked
 * parts plus its progress values. LevelUp and MoneySpent post 100 outright, and every method reads
 * the current profile and GameManager.Data at call time without keeping state.
 */
using UnityEngine;

public class Achievements
{
    public static void JobFinished(Job job)
    {
        // A job outside every pack gives -1, and then nothing is posted.
        int jobsPackIndex = GameManager.Data.GetJobsPackIndex(job);
        if (jobsPackIndex == -1)
        {
            return;
        }
        JobsPack pack = GameManager.Data.GetJobsPack(jobsPackIndex);
        if (pack == null)
        {
            return;
        }
        // Each job counts for three stars, so a pack from first 0 to last 9 allows 30; with 15
        // stars earned this gives 15 * 100 / 30 = 50. Integer division truncates, so 29 of 30
        // gives 96.
        int percents = GameManager.Data.GetJobsPackStarsCount(jobsPackIndex) * 100 / ((pack.last - pack.first + 1) * 3);
        // Achievement IDs follow the pack order, starting at LevelPack1.
        GameCenterUtils.PostAchievement((AchievementType)(AchievementType.LevelPack1 + jobsPackIndex), percents);
    }

    /// <summary>
    /// Counts the part indices the setup does not report as locked, past the free first one.
    /// </summary>
    private static int CountUnlockedItems(CarSetup carSetup, CarPart carPart, CarPartInfo[] parts)
    {
        int count = 0;
        for (int i = 1; i < parts.Length; i++)
        {
            if (!carSetup.IsPartLocked(carPart, i))
            {
                count++;
            }
        }
        return count;
    }
    
    public static void CarUpgraded(int carNumber)
    {
        CarUpgraded(PlayerProfile.Current.LoadCarSetup(carNumber));
    }
    
    public static void CarUpgraded(CarSetup carSetup)
    {
        int carNumber = carSetup.CarNumber;
        CarInfo carInfo = GameManager.Data.GetCarInfo(carNumber);
        // A locked car posts nothing.
        if (PlayerProfile.Current.IsLocked(carInfo.lockID))
        {
            return;
        }
        // The denominator is each part array's length minus its first entry, plus a fixed 15;
        // three arrays of length 3 and two of length 2 give 6 + 2 + 15 = 23.
        int maxItems = 0;
        maxItems += carInfo.material.Length - 1;
        maxItems += carInfo.wheels.Length - 1;
        maxItems += carInfo.front.Length - 1;
        maxItems += carInfo.middle.Length - 1;
        maxItems += carInfo.back.Length - 1;
        maxItems += 15;
        int items = 0;
        items += CountUnlockedItems(carSetup, CarPart.Material, carInfo.material);
        items += CountUnlockedItems(carSetup, CarPart.Wheels, carInfo.wheels);
        items += CountUnlockedItems(carSetup, CarPart.Front, carInfo.front);
        items += CountUnlockedItems(carSetup, CarPart.Middle, carInfo.middle);
        items += CountUnlockedItems(carSetup, CarPart.Back, carInfo.back);
        items += carSetup[CarProgress.Acceleration];
        items += carSetup[CarProgress.Speed];
        items += carSetup[CarProgress.Handling];
        // Continuing the example, 5 unlocked parts and progress values 3, 2 and 2 give 12 * 100 /
        // 23 = 52 after truncation.
        int percents = items * 100 / maxItems;
        GameCenterUtils.PostAchievement((AchievementType)(AchievementType.LevelPack4 + carNumber), percents);
    }
    
    public static void LevelUp()
    {
        // With 20 level rewards, reaching level 19 or above posts this achievement as complete.
        if (PlayerProfile.Current.Level >= GameManager.Data.levelRewards.Length - 1)
        {
            GameCenterUtils.PostAchievement(AchievementType.MaxLevel, 100);
        }
    }
    
    public static void MoneySpent()
    {
        GameCenterUtils.PostAchievement(AchievementType.MoneySpent, 100);
    }
}
