/*
 * Handles the level-fail dialog buttons; each first sets Time.timeScale back to 1, because the
 * fail flow leaves it at 0.01, so the loaded scene runs normally.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour
{

	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void RestartButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();

		Time.timeScale = 1;
		// Reloads the current scene by its index.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void HomeButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();

		if (Advertisement.IsReady ())
			Advertisement.Show ();
		Time.timeScale = 1f;
		BGScript.BGG = true;
		Application.LoadLevel ("MainMenu");
	}
}
