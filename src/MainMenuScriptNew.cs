/*
 * Runs the main menu: Awake shows only the button panel, and Start initializes Unity Ads and shows
 * the rate dialog on every third visit until the player rates. The mode buttons store
 * ModeSelection before loading the next scene. The Escape key or the Quit button opens an exit
 * dialog, showing an ad first when one is ready; Yes quits and No returns to the buttons.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour
{
	public GameObject MainMenuButtons;

	public GameObject RateUsDialog;

	public GameObject ExitDialog;
	public GameObject[] Exitanim;

	public GameObject[] Objanim;

	void Awake ()
	{
		MainMenuButtons.SetActive (true);
		RateUsDialog.SetActive (false);
		ExitDialog.SetActive (false);
	}

	void Start ()
	{
		// Makes sure time runs normally, whichever scene came before.
		Time.timeScale = 1f;
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		// ShowRateDialog is a visit counter starting at 1. Visits 3, 6, 9 and so on show the
		// dialog, and the count is saved one higher every visit, whether or not the dialog showed.
		int showRateDialog = PlayerPrefs.GetInt ("ShowRateDialog", 1);
		// Reads 0 until LikeButtonClicked stores 1, which ends the prompt for good.
		int alreadyRated = PlayerPrefs.GetInt ("AlreadyRated");

		if (alreadyRated == 0 && showRateDialog % 3 == 0) {
			ShowRateDialog ();
		}
		showRateDialog++;
		PlayerPrefs.SetInt ("ShowRateDialog", showRateDialog);
	}


	public void FreeModeButtonClicked ()
	{
		// Free mode stores 0, and PlayButtonClicked stores 1 for level mode.
		PlayerPrefs.SetInt ("ModeSelection", 0);
		Application.LoadLevel ("Environment Selection");
	}

	public void PlayButtonClicked ()
	{
		PlayerPrefs.SetInt ("ModeSelection", 1);
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("LevelSelection");
	}

	void Update ()
	{
		// On Android the back button also reports as Escape, so it opens the exit dialog too.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ShowExitDialog ();
		}
	}

	public void ShowRateDialog ()
	{
		RateUsDialog.SetActive (true);
		MainMenuButtons.SetActive (false);
		ExitDialog.SetActive (false);
	}

	public void LikeButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		RateUsDialog.SetActive (false);
		// Flips each animator from Show to Close while the menu buttons come back.
		foreach (GameObject g in Objanim) {
			g.GetComponent<Animator> ().SetBool ("Show", false);
			g.GetComponent<Animator> ().SetBool ("Close", true);
		}

		MainMenuButtons.SetActive (true);
		Application.OpenURL ("market://details?id=com.example.app");
	}

	public void LaterButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		foreach (GameObject g in Objanim) {
			g.GetComponent<Animator> ().SetBool ("Show", false);
			g.GetComponent<Animator> ().SetBool ("Close", true);
		}
		MainMenuButtons.SetActive (true);
	}

	public void ShowExitDialog ()
	{
		// Both branches and the loop after them set the same Show and Close flags; the only
		// difference is the ad shown when one is ready.
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
			foreach (GameObject g in Exitanim) {
				g.GetComponent<Animator> ().SetBool ("Show", true);
				g.GetComponent<Animator> ().SetBool ("Close", false);
			}
		} else {
			foreach (GameObject g in Exitanim) {
				g.GetComponent<Animator> ().SetBool ("Show", true);
				g.GetComponent<Animator> ().SetBool ("Close", false);
			}
		}

		foreach (GameObject g in Exitanim) {
			g.GetComponent<Animator> ().SetBool ("Show", true);
			g.GetComponent<Animator> ().SetBool ("Close", false);
		}

		MainMenuButtons.SetActive (false);
		RateUsDialog.SetActive (false);
		ExitDialog.SetActive (true);

	}

	public void YesButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.Quit ();
	}

	public void NoButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// Only the animators close here; ExitDialog itself stays active.
		foreach (GameObject g in Exitanim) {
			g.GetComponent<Animator> ().SetBool ("Close", true);
			g.GetComponent<Animator> ().SetBool ("Show", false);
		}
		MainMenuButtons.SetActive (true);

	}

	public void QuitButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		ShowExitDialog ();
	}

	public void MoreAppsButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.OpenURL ("market://search?q=pub:Example Studio");
	}

}
