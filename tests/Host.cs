using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the engine's part for the tests: loads a level scene and runs frames of 1/30 s.
static class Host
{
	public static LevelScene Load (int level, float seconds = 0.1f)
	{
		PlayerPrefs.DeleteAll ();
		var scene = new LevelScene (level);
		Run (seconds);
		return scene;
	}

	public static void Run (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds * 30); i++)
			Engine.Frame (1f / 30);
	}

	// What the game logs while it acts: ads, fades, loads and pages asked for.
	public static string Log (Action act)
	{
		var log = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (log);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	public static Collider Hit (string tag) => new GameObject (tag) { tag = tag }.AddComponent<Collider> ();
}
