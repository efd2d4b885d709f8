/*
 * Checks that the intro scene requests main_menu within one second.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroRequestsTheMainMenu()
	{
		string output = Session.Play("intro", "wait 1");

		Assert.Contains("Application.LoadLevel: main_menu (2)", output);
	}
}
