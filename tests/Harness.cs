using System;
using System.IO;
using System.Text.RegularExpressions;
using PlayerHost;
using Xunit;

// The engine is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player at a level in a fresh temporary data folder and drives it with the player's
/// typed commands; Run returns what those commands printed (the command echoes included).
/// </summary>
public sealed class Session : IDisposable
{
	public readonly StringWriter Output = new StringWriter();
	public readonly Commands Commands;
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));

	public Session(string level)
	{
		Commands = new Commands(Output);
		Commands.Start(level, DataPath);
	}

	public string Run(params string[] lines)
	{
		int start = Output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			Commands.Execute(line);
		}
		return Output.ToString().Substring(start);
	}

	public void Dispose()
	{
		if (Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
	}

	/// <summary>
	/// The last line that show printed for the item with this id.
	/// </summary>
	public static string Item(string output, string id)
	{
		MatchCollection lines = Regex.Matches(output, "^ +" + Regex.Escape(id) + " .*$", RegexOptions.Multiline);
		return lines.Count > 0 ? lines[lines.Count - 1].Value : "";
	}

	public static int Count(string output, string part)
	{
		return Regex.Matches(output, Regex.Escape(part)).Count;
	}

	/// <summary>
	/// The whole output of a run from the level's start through the commands.
	/// </summary>
	public static string Play(string level, params string[] lines)
	{
		using (Session session = new Session(level))
		{
			session.Run(lines);
			return session.Output.ToString();
		}
	}
}
