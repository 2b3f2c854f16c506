using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the example host as the start does. Each test begins a fresh run.
static class Run
{
	public static void Fresh (string scene, params (string key, int value)[] prefs)
	{
		Host.Reset ();
		GameConstants.soomlaInit = false;
		PauseMenuScript.isGamePaused = false;
		foreach (var pref in prefs) {
			PlayerPrefs.SetInt (pref.key, pref.value);
		}
		Host.Load (scene);
	}

	// Runs input lines of the start; returns what they print.
	public static string Lines (params string[] lines)
	{
		var console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			foreach (var line in lines) {
				output.Write (Host.Do (line));
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	// A button press with no frame after it.
	public static void Send (GameObject target, string method, object value = null)
	{
		target.SendMessage (method, value);
	}

	public static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	public static T Script<T> () where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	public static bool Playing (string sound)
	{
		return GameObject.Find (sound).GetComponent<AudioSource> ().isPlaying;
	}

	public static void AssertClosed (GameObject dialog)
	{
		Assert.False (dialog.GetComponent<Animator> ().GetBool ("Show"));
		Assert.True (dialog.GetComponent<Animator> ().GetBool ("Close"));
	}
}
