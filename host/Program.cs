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
			if (lines.TryTake(out string line, 10))
			{
				Runtime.Log("> " + line);
				if (!Commands.Execute(line)) break;
			}
			else if (NetworkManager.NeedsFrames) Commands.Execute("wait 0");   // frames run for the online game until it is idle; what changed is echoed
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
