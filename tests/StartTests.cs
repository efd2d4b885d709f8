using Xunit;

public class StartTests
{
	[Fact]
	public void IntroRequestsTheMainMenu()
	{
		string output = Session.Play("intro", "wait 1");

		Assert.Contains("Level 'main_menu' (-1) couldn't be loaded", output);
	}
}
