// Stand-in for the Unity player: builds the first level and runs typed commands.
using System;
using System.IO;
using PlayerHost;

public static class Program
{
	// Usage: Player [level] (default splash). PlayerPrefs and other saved data go to $PLAYER_DATA,
	// else to player-data in the system temp folder.
	public static int Main(string[] args)
	{
		string level = args.Length > 0 ? args[0] : "splash";
		string dataPath = Environment.GetEnvironmentVariable("PLAYER_DATA");
		if (string.IsNullOrEmpty(dataPath))
		{
			dataPath = Path.Combine(Path.GetTempPath(), "player-data");
		}
		Commands commands = new Commands(Console.Out);
		commands.Start(level, dataPath);
		commands.Run(Console.In);
		return 0;
	}
}
