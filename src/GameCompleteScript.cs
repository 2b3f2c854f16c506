/*
 * Handles the level-complete dialog buttons: both restore normal time scale, Next advances the
 * saved level and loads its scene, and Home may show an ad before the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameCompleteScript : MonoBehaviour
{

	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void NextButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();

		Time.timeScale = 1f;
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);

		currentLevel++;
		PlayerPrefs.SetInt ("CurrentLevel", currentLevel);
		// Example: finishing level 10 stores 11 and loads MainMenu instead of a level scene.
		if (currentLevel <= 10) {
			Application.LoadLevel ("Level" + currentLevel);
		} else {
			Application.LoadLevel ("MainMenu");
		}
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
