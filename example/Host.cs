// The start: plays the Unity host's part. It loads MainMenu, runs frames and reads the player's
// input from standard input, one command a line:
//   wait S                 runs S seconds of frames
//   key Escape             presses the key for one frame
//   show                   prints the screen: the active objects and their texts
//   Object.Method [arg]    a button press or a trigger: SendMessage to that active object, then a
//                          frame; an integer arg passes as an int, an object's name as its Collider
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Reset ()
	{
		Engine.Reset ();
		Application.scenes = Scenes.Names;
		Engine.SceneLoader = name => {
			Console.WriteLine ("[scene " + name + "]");
			Scenes.Build (name);
		};
	}

	public static void Load (string scene)
	{
		Application.LoadLevel (scene);
		Engine.Frame ();
	}

	public static void Wait (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds / Engine.frameTime); i++) {
			Engine.Frame ();
		}
	}

	public static string Do (string line)
	{
		var words = line.Trim ().Split (' ', 2);
		if (words [0] == "wait") {
			Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
		} else if (words [0] == "key") {
			Input.Press (Enum.Parse<KeyCode> (words [1]));
			Engine.Frame ();
		} else if (words [0] == "show") {
			return string.Concat (Engine.Active ().Select (g => g.name + (g.GetComponent<Text> () is Text t ? ": " + t.text : "") + "\n"));
		} else {
			int dot = words [0].LastIndexOf ('.');
			var target = GameObject.Find (words [0].Substring (0, Math.Max (dot, 0))) ?? throw new ArgumentException ("no active object for " + words [0]);
			target.SendMessage (words [0].Substring (dot + 1), words.Length > 1 ? Arg (words [1]) : null);
			Engine.Frame ();
		}
		return "";
	}

	static object Arg (string word)
	{
		if (int.TryParse (word, out int number)) {
			return number;
		}
		return GameObject.Find (word)?.GetComponent<Collider> () ?? (object)word;
	}

	static int Main ()
	{
		Reset ();
		Load ("MainMenu");
		int failures = 0;
		for (string line; (line = Console.ReadLine ()) != null;) {
			if (line.Trim () != "") {
				Console.WriteLine ("> " + line);
				try {
					Console.Write (Do (line));
				} catch (Exception e) {
					failures++;
					Console.WriteLine ("error: " + e.Message);
				}
			}
		}
		return failures == 0 ? 0 : 1;
	}
}
