// The start: plays the engine's part for the game's scripts. It builds scene "SplashIntro", runs the
// frame loop, and reads typed commands from standard input, one a line, until "quit" or the end of input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;

public static class Program
{
	public static int Main(string[] args)
	{
		Start();
		Runtime.Log(Commands.Help);
		Commands.Execute("show");
		// Lines are read on a thread of their own, so that the other copy of an online game is answered while the user types nothing.
		var lines = new BlockingCollection<string>();
		new Thread(() => { for (string l; (l = Console.ReadLine()) != null;) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		while (!lines.IsCompleted)
		{
			if (Answer() || !lines.TryTake(out string line, 10)) continue;
			Runtime.Log("> " + line);
			if (!Commands.Execute(line)) break;
		}
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>While the user types nothing: frames run for an online game that needs them (the other copy sent something, or this one was not idle yet), and what changed is echoed; false when none was needed.</summary>
	public static bool Answer()
	{
		if (!NetworkManager.NeedsFrames) return false;
		Commands.Execute("wait 0");
		return true;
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
