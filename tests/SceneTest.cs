// The tests' start: a fresh engine in the main menu, with PlayerPrefs in a temp folder, Random seeded
// and everything the program prints kept in Output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	protected readonly List<string> Output = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", prefs);
		Environment.SetEnvironmentVariable("AI_TEST_PANEL", null);
		PlayerPrefs.Reload();
		UnityEngine.Random.InitState(1);
		Runtime.Log = Output.Add;
	}

	/// <summary>Starts the program as a user would: the main menu (prefs set before are what it finds saved).</summary>
	protected void Start() => Program.Start();

	/// <summary>The main menu, then a new game as its Start button launches it: Boston for Player1, New York for Player2 unless given.</summary>
	protected void NewGame(GameTypeButton.GameTypes type, int numPlayers, int buyRounds, bool skipPreseason,
		GameControlScript.AIDifficulty difficulty = GameControlScript.AIDifficulty.Normal, CardController.Teams opponent = CardController.Teams.NewYork)
	{
		Start();
		var settings = GameSettings.instance;
		settings.launchType = GameSettings.LaunchTypes.StartNew;
		settings.numPlayers = numPlayers;
		settings.gameType = type;
		settings.player1team = CardController.Teams.Boston;
		settings.player2team = opponent;
		settings.numBuyRounds = buyRounds;
		settings.skipPreseason = skipPreseason;
		settings.aiDifficulty = difficulty;
		Runtime.LoadScene("GamePlay");
		Runtime.RunUntilIdle();
	}

	/// <summary>Runs typed commands, one a line, as the user would type them.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Commands.Execute(c);
	}

	/// <summary>The program started again: prefs read back from the file.</summary>
	protected void Restart()
	{
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		Program.Start();
	}

	protected static GameObject Obj(string name) => Runtime.AllObjects().FirstOrDefault(g => g.name == name);
	protected static T Find<T>() where T : Component => Runtime.AllObjects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	protected List<string> Screen() => Commands.Screen();

	public void Dispose()
	{
		Runtime.Log = Console.WriteLine;
		if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
	}
}
