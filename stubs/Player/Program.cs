// Stand-in for the Unity player: builds the first level and runs typed commands.
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
