using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;
using UnitySampleAssets.Vehicles.Ball;
using Xunit;
using static Run;

// The level scenes and the Ball sample.
public class LevelTests
{
	static readonly string[] PickUp = {
		"ParkingPosition.OnTriggerEnter Bus", "wait 1.1", "ParkingPosition.DoorOpenButtonClicked",
		"PassengerEnd.OnTriggerEnter Passenger1", "PassengerEnd.OnTriggerEnter Passenger2", "PassengerEnd.OnTriggerEnter Passenger3", "wait 3.1"
	};
	static readonly string[] DropOff = {
		"FinalPosition.OnTriggerEnter Bus", "wait 2.7",
		"PassengerEnd.OnTriggerEnter Passenger1", "PassengerEnd.OnTriggerEnter Passenger2", "PassengerEnd.OnTriggerEnter Passenger3"
	};

	static void Started (params (string, int)[] prefs)
	{
		Fresh ("Level1", prefs);
		Lines ("ObjectiveDialog.OkButtonClicked");
	}

	static object Field (object script, string name)
	{
		return script.GetType ().GetField (name).GetValue (script);
	}

	static bool ImageOn (string name)
	{
		return GameObject.Find (name).GetComponent<Image> ().enabled;
	}

	[Fact]
	public void LevelStartShowsTheSelectedBusStopAndObjectiveOkStartsTheRun ()
	{
		Fresh ("Level1", ("SelectedBus", 2));
		var game = Script<GameplayScript> ();
		Assert.Equal (new [] { false, true, false, false, false }, Enumerable.Range (1, 5).Select (i => ((GameObject)Field (game, "bus" + i + "parkingpos")).activeSelf));
		Assert.DoesNotContain (game.GameButtons, b => b.activeSelf);

		Lines ("ObjectiveDialog.OkButtonClicked");
		Assert.True (GameObject.Find ("ObjectiveDialog").GetComponent<Animator> ().GetBool ("Close"));
		Assert.True (GameplayScript.isGameStarted);
		Assert.Equal (new [] { true, true, false, true }, game.GameButtons.Select (b => b.activeSelf));
		Lines ("wait 0.5");
		Assert.False (Shown ("ObjectiveDialog"));
	}

	[Fact]
	public void GameButtonsFollowTheControlsSetting ()
	{
		foreach (var (controls, shown) in new [] { (2, new [] { false, false, true, true }), (3, new [] { false, false, false, true }) }) {
			Started (("Controls", controls));
			Assert.Equal (shown, Script<GameplayScript> ().GameButtons.Select (b => b.activeSelf));
		}
	}

	[Fact]
	public void TheSelectedBusPicksItsStopDropOffAndMarkers ()
	{
		for (int bus = 1; bus <= 5; bus++) {
			Started (("SelectedBus", bus));
			var parking = Script<ParkingPositionScript> ();
			Assert.Same (Field (Script<GameplayScript> (), "bus" + bus + "parkingpos"), parking.gameObject);
			Lines (PickUp);
			Assert.Same (Field (parking, "bus" + bus + "FinalPosition"), Script<FinalPositionScript> ().gameObject);
		}
		foreach (var (bus, marker) in new [] { (2, 2), (3, 4), (4, 5) }) {
			Started (("SelectedBus", bus));
			var game = Script<GameplayScript> ();
			var front = (Transform)Field (game, "posfr" + marker);
			front.rotation = Quaternion.Euler (0, 30, 0);
			Lines ("wait 0.02");
			Assert.Equal (front.rotation, ((Transform)Field (game, "posfrb" + marker)).rotation);
			Assert.Equal (front.rotation, ((Transform)Field (game, "posflb" + marker)).rotation);
		}
	}

	[Fact]
	public void TimerCountsDownUnlessPausedAndFailsOnceAtZero ()
	{
		Started ();
		var time = Script<GameplayScript> ().TimeText;
		Lines ("wait 9.9");
		Assert.Equal ("1 : 50", time.text);
		PauseMenuScript.isGamePaused = true;
		Lines ("wait 5");
		Assert.Equal ("1 : 50", time.text);
		PauseMenuScript.isGamePaused = false;
		Lines ("wait 100.5");
		Assert.Equal ("0 : 09", time.text);
		Assert.False (ImageOn ("failImg"));
		string output = Lines ("wait 10", "wait 3");
		Assert.Single (output.Split ('\n'), line => line == "fail");
		Assert.True (Shown ("GameFailDialog"));
	}

	[Fact]
	public void CrashFailsTheRunAndShowsTheGameOverDialog ()
	{
		Started ();
		var game = Script<GameplayScript> ();
		Lines ("Wall.OnTriggerEnter Bus");
		Assert.True (ImageOn ("failImg"));
		Lines ("wait 1");
		Assert.False (ImageOn ("failImg"));
		Assert.True (Shown ("PleaseWait"));
		Assert.Contains ("Interstitial shown", Lines ("wait 1"));
		Assert.False (Shown ("PleaseWait"));
		Assert.True (Shown ("GameFailDialog") && game.GameFailDialog.GetComponent<Animator> ().GetBool ("Show"));
		Assert.True (Playing ("LevelFailSound"));
		Assert.DoesNotContain (game.GameButtons, b => b.activeSelf);
		Assert.Equal (0.01f, Time.timeScale);

		Started ();
		Lines ("Water.OnTriggerEnter Bus");
		Assert.True (ImageOn ("failImg"));
		Assert.False (GameObject.Find ("Main Camera").GetComponent<EVP.VehicleCameraController> ().enabled);

		Started ();
		Lines ("Cliff.OnTriggerEnter Bus");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("GameFailDialog"));
	}

	[Fact]
	public void TriggersIgnoreAnythingButThePlayer ()
	{
		Started ();
		Lines ("Wall.OnTriggerEnter Passenger1", "Water.OnTriggerEnter Passenger1", "Cliff.OnTriggerEnter Passenger1",
			"Checkpoint.OnTriggerEnter Passenger1", "ParkingPosition.OnTriggerEnter Passenger1", "PassengerEnd.OnTriggerEnter Bus", "wait 2.1");
		Assert.False (ImageOn ("failImg") || Shown ("GameFailDialog") || Shown ("ParkingGauge"));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Shown ("CheckpointMarker") && Shown ("Bus"));
		Assert.True (GameObject.Find ("Main Camera").GetComponent<EVP.VehicleCameraController> ().enabled);
		Assert.Equal (0, ParkingPositionScript.PassengerCount);
	}

	[Fact]
	public void PickUpStopParksTheBusAndBoardsThreePassengers ()
	{
		Started ();
		var parking = Script<ParkingPositionScript> ();
		var bus = GameObject.Find ("Bus");
		Lines ("ParkingPosition.OnTriggerEnter Bus", "wait 0.5");
		Assert.True (Shown ("ParkingGauge"));
		Assert.InRange (parking.parkingImage.fillAmount, 0.4f, 0.6f);
		Lines ("wait 0.6");
		Assert.Equal (new Vector3 (6, 0, 50), bus.transform.position);
		Assert.Equal (parking.transform.rotation, bus.transform.rotation);
		Assert.True (bus.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (Shown ("ParkingCamera") && Shown ("OpenGate"));
		Assert.False (Shown ("Main Camera") || Shown ("Marker"));

		Lines ("ParkingPosition.DoorOpenButtonClicked");
		foreach (var passenger in Enumerable.Range (0, 3).Select (parking.Characters.transform.GetChild)) {
			Assert.True (passenger.GetComponent<SWS.splineMove> ().enabled && passenger.GetComponent<Animator> ().GetBool ("walk"));
		}
		Assert.False (Shown ("OpenGate") || Shown ("ParkingGauge"));
		Lines ("PassengerEnd.OnTriggerEnter Passenger1", "PassengerEnd.OnTriggerEnter Passenger2", "PassengerEnd.OnTriggerEnter Passenger3");
		Assert.Equal (3, ParkingPositionScript.PassengerCount);
		Assert.False (Shown ("Passenger1") || Shown ("Passenger2") || Shown ("Passenger3"));
		Lines ("wait 2.9");
		Assert.True (Shown ("ParkingCamera"));
		Lines ("wait 0.2");
		Assert.True (Shown ("Main Camera") && Shown ("FinalPosition"));
		Assert.False (Shown ("ParkingCamera") || Shown ("ParkingPosition") || parking);
		Assert.False (bus.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void LeavingTheStopEmptiesAndHidesTheGauge ()
	{
		Started ();
		var gauge = Script<ParkingPositionScript> ().parkingImage;
		Lines ("ParkingPosition.OnTriggerEnter Bus", "wait 0.5", "ParkingPosition.OnTriggerExit Bus", "wait 1");
		Assert.Equal (0f, gauge.fillAmount);
		Assert.False (Shown ("ParkingGauge") || Shown ("OpenGate"));
		Assert.False (GameObject.Find ("Bus").GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void DropOffOpensTheDoorsItselfAndThreeArrivalsCompleteTheLevel ()
	{
		Started ();
		Lines (PickUp);
		var final = Script<FinalPositionScript> ();
		Lines ("FinalPosition.OnTriggerEnter Bus", "wait 1.1");
		Assert.Equal (final.transform.position.z, GameObject.Find ("Bus").transform.position.z);
		Assert.True (Shown ("ParkingCamera"));
		Assert.False (final.Characters.activeSelf);
		Lines ("wait 1.6");
		Assert.True (final.Characters.activeSelf);
		Assert.True (final.Characters.transform.GetChild (2).GetComponent<SWS.splineMove> ().enabled);
		Lines ("PassengerEnd.OnTriggerEnter Passenger1", "PassengerEnd.OnTriggerEnter Passenger2");
		Assert.False (ImageOn ("completeImg"));
		Lines ("PassengerEnd.OnTriggerEnter Passenger3");
		Assert.True (ImageOn ("completeImg"));
	}

	[Fact]
	public void CompletingALevelPaysUnlocksTheNextAndStopsTime ()
	{
		Started (("UserCash", 500));
		Lines (PickUp);
		Lines (DropOff);
		Lines ("wait 1");
		Assert.True (Shown ("PleaseWait"));
		Assert.False (ImageOn ("completeImg"));
		Assert.Contains ("Interstitial shown", Lines ("wait 1"));
		var game = Script<GameplayScript> ();
		Assert.True (Shown ("GameCompleteDialog") && game.GameCompleteDialog.GetComponent<Animator> ().GetBool ("Show"));
		Assert.True (Playing ("LevelCompleteSound"));
		Assert.False (Shown ("GameSound") || Shown ("PleaseWait"));
		Assert.DoesNotContain (game.GameButtons, b => b.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (1500, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal (1f, Time.timeScale);
		Lines ("wait 0.75");
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void TotalLevelsGrowsOnlyOnTheNewestLevelAndCashFollowsTheLevelNumber ()
	{
		Fresh ("Level3", ("CurrentLevel", 3), ("totalLevels", 5));
		Send (GameObject.Find ("Gameplay"), "ShowGameComplete");
		Assert.Equal (5, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (3000, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void ContinueAfterTheVideoPutsTheBusBackAtItsRespawnPoint ()
	{
		Started ();
		Advertisement.Initialize ("test", true);
		var bus = GameObject.Find ("Bus").transform;
		var checkpoint = GameObject.Find ("Checkpoint").transform;
		Lines ("Checkpoint.OnTriggerEnter Bus");
		Assert.False (Shown ("CheckpointMarker"));
		bus.position = new Vector3 (30, 0, 140);
		Lines ("Water.OnTriggerEnter Bus", "wait 2.1", "Gameplay.VideoButtonClicked");
		Assert.Equal (checkpoint.position, bus.position);
		Assert.Equal (checkpoint.rotation, bus.rotation);
		Assert.False (RsetScript.video || Shown ("GameFailDialog"));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Shown ("SteerLeft"));
		bus.position = new Vector3 (1, 0, 1);
		Lines ("wait 0.1");
		Assert.Equal (new Vector3 (1, 0, 1), bus.position);

		Started ();
		Advertisement.Initialize ("test", true);
		bus = GameObject.Find ("Bus").transform;
		bus.position = new Vector3 (9, 0, 9);
		Lines ("Gameplay.VideoButtonClicked");
		Assert.Equal (new Vector3 (0, 0, 0), bus.position);
	}

	[Fact]
	public void FailDialogRestartsTheSameLevelOrGoesHome ()
	{
		Fresh ("Level4");
		Lines ("ObjectiveDialog.OkButtonClicked", "Wall.OnTriggerEnter Bus", "wait 2.1");
		Assert.Contains ("[scene Level4]", Lines ("GameFailDialog.RestartButtonClicked"));
		Assert.Equal (1f, Time.timeScale);

		Lines ("Wall.OnTriggerEnter Bus", "wait 2.1");
		Advertisement.Initialize ("test", true);
		BGScript.BGG = false;
		Assert.Contains ("Ad shown", Lines ("GameFailDialog.HomeButtonClicked"));
		Assert.True (BGScript.BGG);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CompleteDialogNextGoesToTheFollowingLevelOrHomeAfterTheLast ()
	{
		Fresh ("Level2", ("CurrentLevel", 2));
		Send (Script<GameplayScript> ().GameCompleteDialog, "NextButtonClicked");
		Lines ("wait 0.02");
		Assert.Equal ("Level3", Application.loadedLevelName);
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));

		Fresh ("Level10", ("CurrentLevel", 10));
		Send (Script<GameplayScript> ().GameCompleteDialog, "NextButtonClicked");
		Lines ("wait 0.02");
		Assert.Equal ("MainMenu", Application.loadedLevelName);

		Fresh ("Level1");
		BGScript.BGG = false;
		Send (Script<GameplayScript> ().GameCompleteDialog, "HomeButtonClicked");
		Lines ("wait 0.02");
		Assert.True (BGScript.BGG);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void BallMovesAlongTheFlattenedCameraForwardAndJumpsInOneStepOnly ()
	{
		Host.Reset ();
		var ball = new GameObject ("Ball");
		ball.AddComponent<Ball> ();
		ball.AddComponent<BallUserControl> ();
		var camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera> ();
		camera.transform.rotation = Quaternion.Euler (30, 90, 0);
		CrossPlatformInputManager.SetAxis ("Vertical", 1);
		Lines ("wait 0.04");
		Assert.Equal (0.1f, ball.transform.position.x, 4);
		Assert.Equal (0f, ball.transform.position.y, 4);
		Assert.Equal (0f, ball.transform.position.z, 4);

		CrossPlatformInputManager.SetAxis ("Vertical", 0);
		CrossPlatformInputManager.SetButton ("Jump", true);
		Lines ("wait 0.02");
		CrossPlatformInputManager.SetButton ("Jump", false);
		Send (ball, "FixedUpdate");
		Assert.Equal (2f, ball.transform.position.y, 4);
		Send (ball, "FixedUpdate");
		Assert.Equal (2f, ball.transform.position.y, 4);

		Host.Reset ();
		ball = new GameObject ("Ball");
		ball.AddComponent<Ball> ();
		ball.AddComponent<BallUserControl> ();
		CrossPlatformInputManager.SetAxis ("Vertical", 1);
		Lines ("wait 0.04");
		CrossPlatformInputManager.SetAxis ("Vertical", 0);
		Assert.Equal (0f, ball.transform.position.x, 4);
		Assert.Equal (0.1f, ball.transform.position.z, 4);
	}
}
