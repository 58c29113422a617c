// The scene builders, one per scene the scripts load: each makes the objects that scene's scripts reach.
using System;

public static partial class Scenes
{
	/// <summary>The builder of the named scene, or null when the host has none.</summary>
	public static Action Builder(string name)
	{
		switch (name)
		{
			default: return null;
		}
	}
}
