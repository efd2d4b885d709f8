using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts as a new process of the game on a reset engine in its own temporary data
/// folder, with the log captured.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Engine.Reset(dataPath);
		PlayerHost.Commands.ResetGameStatics();
		Engine.Output = Log;
	}

	/// <summary>
	/// A data file as the game's parsers read it: lines joined by Environment.NewLine.
	/// </summary>
	protected static TextAsset Text(string name, params string[] lines)
	{
		return new TextAsset(string.Join(Environment.NewLine, lines)) { name = name };
	}

	public void Dispose()
	{
		Engine.Output = Console.Out;
		if (Directory.Exists(dataPath))
		{
			Directory.Delete(dataPath, true);
		}
	}
}
