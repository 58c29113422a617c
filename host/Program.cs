// The start: plays the engine's part for the game's scripts. It builds scene "SplashIntro", runs the
// frame loop, and reads typed commands from standard input, one a line, until "quit" or the end of input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Start();
		Runtime.Log(Commands.Help);
		Commands.Execute("show");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Runtime.Log("> " + line);
			if (!Commands.Execute(line)) break;
		}
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>A fresh engine with the scene builders, in the main menu (scene "SplashIntro"), settled.</summary>
	public static void Start()
	{
		Runtime.Reset();
		Lean.LeanTouch.Reset();
		Runtime.SceneBuilder = Scenes.Builder;
		Runtime.LoadScene("SplashIntro");
		Runtime.RunUntilIdle();
	}
}
