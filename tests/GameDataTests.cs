/*
 * Builds the game manager from the intro level. It then checks that each job is found again by its
 * index, and that pack totals count only jobs finished in that pack.
 */
using PlayerHost;
using Xunit;

public class GameDataTests
{
	[Fact]
	public void JobsAreFoundByTheirIndexAndPacksAddUpTheirFinishedJobs()
	{
		using (new Session("intro"))
		{
			Game.AddGameManager();
			GameData data = GameManager.Data;
			Jobs jobs = PlayerProfile.Current.Jobs;
			// The select screen stores job.index as the current job, which GetJob reads as a place.
			foreach (Job job in data.jobs)
			{
				jobs.CurrentJobIndex = job.index;
				Assert.Equal(job.ID, jobs.CurrentJob.ID);
			}

			Job[] firstPack = data.jobsPacks[0].Jobs;
			// The unfinished third job adds no score, so the first pack totals 120 + 80.
			jobs.FinishJob(firstPack[0], true, firstPack[0].time, 120);
			jobs.FinishJob(firstPack[1], true, firstPack[1].time2Stars + 1, 80);
			jobs.FinishJob(firstPack[2], false, 1, 500);

			Assert.Equal(3 + 1, data.GetJobsPackStarsCount(0));
			Assert.Equal(120 + 80, data.GetJobsPackTotalScore(0));
			Assert.Equal(0, data.GetJobsPackStarsCount(1));
		}
	}
}
