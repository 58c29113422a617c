// The scene builders, one per scene the scripts load: each makes the objects that scene's scripts reach.
// A builder is a static method of Scenes named after its scene, in its own file (Scenes.<scene>.cs).
using System;
using System.Reflection;

public static partial class Scenes
{
	/// <summary>The builder of the named scene, or null when the host has none.</summary>
	public static Action Builder(string name)
	{
		MethodInfo m = typeof(Scenes).GetMethod(name, BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
		return m == null ? null : (Action)m.CreateDelegate(typeof(Action));
	}
}
