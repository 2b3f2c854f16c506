/*
 * Shows the level grid with a lock on every level past the unlocked count; a pick saves the level
 * number and moves to bus selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{

	public GameObject[] locks;

	void Start ()
	{
		Time.timeScale = 1f;
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		for (int i = 0; i < 10; ++i) {
			locks [i].SetActive (true);
		}

		// Example: totalLevels 3 hides locks 0 to 2, leaving level 4 and later locked.
		for (int j = 0; j < totalLevels && j < locks.Length; ++j) {
			locks [j].SetActive (false);
		}
	}

	public void LevelButtonClicked (int level)
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// Buttons pass a zero-based index, and CurrentLevel stores it one-based.
		PlayerPrefs.SetInt ("CurrentLevel", (level + 1));
		GameObject.Find ("Loading").GetComponent<Image> ().enabled = true;
		Application.LoadLevel ("BusSelection");
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void BackButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		BGScript.BGG = true;
		Application.LoadLevel ("MainMenu");
	}
}
