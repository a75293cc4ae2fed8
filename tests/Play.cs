using System;
using System.IO;
using Host;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the host does, with PlayerPrefs in a folder of the test's own.</summary>
public static class Play
{
	public static Session Start(string scene, bool keepPrefs = false)
	{
		if (!keepPrefs)
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
		}
		return new Session(scene);
	}

	/// <summary>A new game in main_game: Start pressed and the tutorial closed.</summary>
	public static Session NewGame(int seed = 1)
	{
		Session game = Start("main_game");
		game.Do("seed " + seed);
		game.Do("wait 1");
		game.Do("click Start");
		game.Do("click Close tutorial");
		return game;
	}
}
