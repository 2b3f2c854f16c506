/*
 * Drives one level: it enables the parking spot for the bus saved in SelectedBus, counts down
 * LevelTime once isGameStarted is set, and shows the control buttons that fit the saved control
 * mode. Timeout and completion both run a timed chain: a banner at once, a please-wait image at 1
 * second, then at 2 seconds an interstitial ad and the result dialog. Completion also unlocks the
 * next level and adds cash in PlayerPrefs, and a finished rewarded video returns play with the
 * remaining time.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour
{
	public GameObject[] GameButtons;

	/// <summary>
	/// Static; the objective dialog's OK button sets it, and the timer only runs while it is true.
	/// </summary>
	public static bool isGameStarted;

	/// <summary>
	/// Static; keeps the timeout branch from starting the fail chain twice.
	/// </summary>
	public static bool isGameComplete;

	public GameObject start, vide, viCollide;

	public GameObject[] failanim, companim;

	public Text TimeText;

	public float LevelTime;

	public GameObject ssound;

	public GameObject plzwait;

	private float currentTime;

	public Transform posfr4;

	public Transform posfrb4;

	public Transform posflb4;

	public Transform posfr2;

	public Transform posfrb2;

	public Transform posflb2;

	public Transform posfr5;

	public Transform posfrb5;

	public Transform posflb5;

	public GameObject GameCompleteDialog;

	public GameObject GameFailDialog;

	public GameObject bus1parkingpos;
	public GameObject bus2parkingpos;
	public GameObject bus3parkingpos;
	public GameObject bus4parkingpos;
	public GameObject bus5parkingpos;
	/// <summary>
	/// Read from SelectedBus in Start; it also selects which pos transforms Update keeps aligned.
	/// </summary>
	int currentBus = 1;
	void Awake ()
	{

	}

	void Start ()
	{
		// A value outside 1 to 5 activates no parking position.
		currentBus = PlayerPrefs.GetInt ("SelectedBus", 1);
		if (currentBus == 1) {
			bus1parkingpos.SetActive (true);
		} else if (currentBus == 2) {
			bus2parkingpos.SetActive (true);
		} else if (currentBus == 3) {
			bus3parkingpos.SetActive (true);
		} else if (currentBus == 4) {
			bus4parkingpos.SetActive (true);
		} else if (currentBus == 5) {
			bus5parkingpos.SetActive (true);
		}

		isGameStarted = false;
		isGameComplete = false;
		HideGameButtons ();

		currentTime = LevelTime;
	}

	public void HideGameButtons ()
	{
		foreach (GameObject button in GameButtons) {
			button.SetActive (false);
		}
	}

	public void ShowGameButtons ()
	{
		foreach (GameObject button in GameButtons) {
			button.SetActive (true);
		}

		// Mode 1 hides button 2, mode 2 hides buttons 0 and 1, mode 3 hides buttons 0 to 2, and
		// any other value leaves all shown; GameButtons needs at least three entries.
		int currentControl = PlayerPrefs.GetInt ("Controls", 1);
		if (currentControl == 1) {
			GameButtons [2].SetActive (false);
		} else if (currentControl == 2) {
			GameButtons [1].SetActive (false);
			GameButtons [0].SetActive (false);

		} else if (currentControl == 3) {
			GameButtons [1].SetActive (false);
			GameButtons [0].SetActive (false);
			GameButtons [2].SetActive (false);
		}
	}

	// Update is called once per frame
	void Update ()
	{

		// viCollide is shown only while an ad is ready, checked every frame.
		if (Advertisement.IsReady ()) {
			viCollide.SetActive (true);
		} else {
			viCollide.SetActive (false);
		}
		// The countdown stops while PauseMenuScript.isGamePaused is set; once it reaches zero, the
		// fail chain starts and isGameComplete keeps the branch from running again.
		if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused) {
			currentTime -= Time.deltaTime;
			TimeText.text = ToMinuteSeconds (currentTime);
		} else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused) {
			GameFailforAdsCalling ();
			isGameComplete = true;
		}

		//FINAL POSITION BUS TWO
		if (currentBus == 2) {
			// Copies posfr2's rotation onto the other two transforms every frame.
			posfrb2.transform.rotation = posfr2.transform.rotation;
			posflb2.transform.rotation = posfr2.transform.rotation;
		}

		//FINAL POSITION BUS THREE
		if (currentBus == 3) {
			// Bus 3 uses the 4-suffixed transforms and bus 4 the 5-suffixed ones; buses 1 and 5
			// sync none.
			posfrb4.transform.rotation = posfr4.transform.rotation;
			posflb4.transform.rotation = posfr4.transform.rotation;
		}

		//FINAL POSITION BUS FOUR
		if (currentBus == 4) {
			posfrb5.transform.rotation = posfr5.transform.rotation;
			posflb5.transform.rotation = posfr5.transform.rotation;
		}
	}

	public void ShowGameOver ()
	{
		GameObject.Find ("LevelFailSound").GetComponent<AudioSource> ().Play ();
		isGameComplete = true;
		HideGameButtons ();
		GameFailDialog.SetActive (true);

		foreach (GameObject g in failanim) {
			g.GetComponent<Animator> ().SetBool ("Show", true);
		}

		// Nearly freezes gameplay behind the dialog; the fail buttons set the scale back to 1.
		Time.timeScale = 0.01f;
		print ("GameOver");
	}

	public void ShowGameComplete ()
	{

		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();


		// totalLevels counts unlocked levels and only grows when the level just beaten is the
		// highest unlocked one. Example: totalLevels 3 and CurrentLevel 3 give 4, while replaying
		// level 2 changes nothing.
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		if (currentLevel == totalLevels) {
			totalLevels++;
			PlayerPrefs.SetInt ("totalLevels", totalLevels);
		}
		ssound.SetActive (false);
		isGameComplete = true;
		HideGameButtons ();
		GameCompleteDialog.SetActive (true);

		foreach (GameObject g in companim) {
			g.GetComponent<Animator> ().SetBool ("Show", true);
		}

		// Invoke runs on scaled time, so the full freeze is scheduled here while timeScale is
		// still nonzero.
		Invoke ("time", 0.7f);

		// The reward is 1000 times the level number, from 1000 for Level1 to 10000 for Level10;
		// any other scene name earns nothing.
		if (Application.loadedLevelName == "Level1") {
			AddCash (1000);
		} else if (Application.loadedLevelName == "Level2") {
			AddCash (2000);
		} else if (Application.loadedLevelName == "Level3") {
			AddCash (3000);
		} else if (Application.loadedLevelName == "Level4") {
			AddCash (4000);
		} else if (Application.loadedLevelName == "Level5") {
			AddCash (5000);
		} else if (Application.loadedLevelName == "Level6") {
			AddCash (6000);
		} else if (Application.loadedLevelName == "Level7") {
			AddCash (7000);
		} else if (Application.loadedLevelName == "Level8") {
			AddCash (8000);
		} else if (Application.loadedLevelName == "Level9") {
			AddCash (9000);
		} else if (Application.loadedLevelName == "Level10") {
			AddCash (10000);
		}
	}

	/// <summary>
	/// Called once from Update on timeout: the fail banner shows at once, PleaseWaitImage replaces
	/// it at 1 s, and at 2 s both the ad and the fail dialog are requested.
	/// </summary>
	public void GameFailforAdsCalling ()
	{
		print ("fail");
		GameObject.Find ("failImg").transform.GetComponent<Image> ().enabled = true;
		Invoke ("PleaseWaitImage", 1f);
		Invoke ("AdsCalling", 2f);
		Invoke ("ShowGameOver", 2f);
	}

	/// <summary>
	/// The same chain as the fail path, started by the final position trigger after three
	/// passengers arrive.
	/// </summary>
	public void GameCompleteforAdsCalling ()
	{
		GameObject.Find ("completeImg").transform.GetComponent<Image> ().enabled = true;
		Invoke ("PleaseWaitImage", 1f);
		Invoke ("AdsCalling", 2f);
		Invoke ("ShowGameComplete", 2f);
	}

	/// <summary>
	/// Shared by both chains, so it clears whichever banner is on; both failImg and completeImg
	/// must exist in the scene.
	/// </summary>
	public void PleaseWaitImage ()
	{
		if (GameObject.Find ("failImg").transform.GetComponent<Image> ().enabled) {
			GameObject.Find ("failImg").transform.GetComponent<Image> ().enabled = false;
		}
		if (GameObject.Find ("completeImg").transform.GetComponent<Image> ().enabled) {
			GameObject.Find ("completeImg").transform.GetComponent<Image> ().enabled = false;
		}
		plzwait.SetActive (true);

	}

	/// <summary>
	/// Hides the wait image before asking the GoogleMobileAdsDemoScript instance for an
	/// interstitial.
	/// </summary>
	void AdsCalling ()
	{
		plzwait.SetActive (false);

		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
	}

	/// <summary>
	/// Reached only through the string Invoke in ShowGameComplete.
	/// </summary>
	public void time ()
	{
		Time.timeScale = 0f;
	}

	void AddCash (int cashWin)
	{
		// UserCash reads as 0 when it was never saved.
		int totalCash = PlayerPrefs.GetInt ("UserCash");
		totalCash = totalCash + cashWin;
		PlayerPrefs.SetInt ("UserCash", totalCash);
	}


	/// <summary>
	/// Truncates to whole seconds. Example: 125.7 gives 2 minutes and 5 seconds, shown as "2 : 05";
	/// a small negative last value gives "0 : 00".
	/// </summary>
	string ToMinuteSeconds (float time)
	{
		int seconds = (int)time % 60;
		int minutes = (int)time / 60;

		if (seconds < 10) {
			return minutes + " : 0" + seconds;
		} else {
			return minutes + " : " + seconds;
		}
	}

	//VIDEO
	public void VideoButtonClicked ()
	{
		// The order is: restore time, set RsetScript.video, clear it through btn after this method
		// returns, then play the rewarded video only when it is ready.
		Time.timeScale = 1;
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		RsetScript.video = true;
		Invoke("btn",0f);
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Only a finished video resumes play: the timer keeps its remaining value, the game flags
	/// reset and the buttons return. Skipped and failed results only log.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			vide.SetActive (false);
			Time.timeScale = 1f;
			isGameStarted = false;
			isGameComplete = false;
			ShowGameButtons ();
			start.SetActive (false);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	public void btn ()
	{
		RsetScript.video = false;
	}
}
