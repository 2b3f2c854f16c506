// The host's part: builds each scene that the scripts load by name, with its objects named as the
// scripts find them and its fields wired as the Unity editor would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] Names = new [] { "MainMenu", "LevelSelection", "Environment Selection", "BusSelection" }
		.Concat (Enumerable.Range (1, 10).Select (i => "Level" + i)).ToArray ();

	public static void Build (string name)
	{
		Make ("buttonclick").AddComponent<AudioSource> ();
		if (name == "MainMenu") {
			MainMenu ();
		} else if (name == "LevelSelection") {
			Image ("Loading", false);
			Make ("LevelSelection").AddComponent<LevelSelectionScript> ().locks = Enumerable.Range (1, 10).Select (i => Make ("Lock" + i)).ToArray ();
			Make ("LevelScroll").AddComponent<LevelSelectionScriptScroll> ();
		} else if (name == "Environment Selection") {
			Make ("Environments").AddComponent<EnvironmentHandler> ();
		} else if (name == "BusSelection") {
			BusSelection ();
		} else if (name.StartsWith ("Level")) {
			Level ();
		}
	}

	public static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.SetParent (parent?.transform);
		g.SetActive (active);
		return g;
	}

	static Image Image (string name, bool enabled)
	{
		var image = Make (name).AddComponent<Image> ();
		image.enabled = enabled;
		return image;
	}

	static GameObject Dialog (string name, bool active = false)
	{
		var dialog = Make (name, null, active);
		dialog.AddComponent<Animator> ();
		return dialog;
	}

	static void Set (object script, string field, object value)
	{
		script.GetType ().GetField (field).SetValue (script, value);
	}

	static void MainMenu ()
	{
		var menu = Make ("Menu").AddComponent<MainMenuScriptNew> ();
		menu.MainMenuButtons = Make ("MainMenuButtons");
		foreach (var button in new [] { "Play", "FreeMode", "MoreApps", "Quit" }) {
			Make (button, menu.MainMenuButtons);
		}
		menu.RateUsDialog = Dialog ("RateUsDialog", true);
		menu.Objanim = new [] { menu.RateUsDialog };
		menu.ExitDialog = Dialog ("ExitDialog", true);
		menu.Exitanim = new [] { menu.ExitDialog };

		var title = Make ("Title").AddComponent<MainMenuAnimationScript> ();
		for (int i = 1; i <= 4; i++) {
			Set (title, "img" + i, Make ("img" + i, title.gameObject, false));
		}

		var tap = Make ("TapToStart").AddComponent<BGScript> ();
		tap.BG = Make ("BG");
		tap.Bg = tap.BG.AddComponent<Image> ();
		tap.btn = Make ("btn");
		tap.sound0 = Make ("sound0");
		tap.sound1 = Make ("sound1", null, false);

		var camera = Make ("Main Camera", null, true, "MainCamera");
		camera.AddComponent<Camera> ();
		var mount = Make ("CameraMount");
		mount.transform.position = new Vector3 (0, 2, -8);
		camera.AddComponent<MenuCamControl> ().currentMount = mount.transform;
		Make ("ShowroomBus").AddComponent<BusRotation> ();
	}

	static void BusSelection ()
	{
		Image ("Loading", false);
		Make ("GoogleAds").AddComponent<GoogleMobileAdsDemoScript> ();
		var shop = Make ("BusShop").AddComponent<BusSelectionScriptNew> ();
		shop.cashText = Make ("Cash").AddComponent<Text> ();
		shop.BusPriceText = Make ("BusPrice").AddComponent<Text> ();
		shop.busPrices = new [] { 2000, 4000, 6000, 8000 };
		shop.mainMenu = Make ("ShopButtons");
		shop.leftButton = Make ("Left");
		shop.rightButton = Make ("Right");
		shop.VideoButton = Make ("Video");
		shop.unlockAll = Make ("unlockall");
		shop.uBar = Make ("uBar");
		shop.Locked = Make ("locked", null, false);
		shop.BuyButton = Make ("Buy", null, false);
		shop.bar = Make ("bar", null, false);
		shop.plzwait = Make ("PleaseWait", null, false);
		shop.cmra = Make ("ShowroomCamera");
		shop.BuyDialog = Dialog ("BuyDialog");
		shop.Exitanim = new [] { shop.BuyDialog };
		shop.NotEnoughCashDialog = Dialog ("NotEnoughCashDialog");
		shop.Cashanim = new [] { shop.NotEnoughCashDialog };
		for (int i = 1; i <= 5; i++) {
			Set (shop, "Bus" + i, Make ("Bus" + i, null, false));
		}
	}

	// Every level has the same layout: a pick-up stop and a drop-off point for each bus, of which
	// the selected bus's show, a checkpoint and three hazards.
	static void Level ()
	{
		foreach (var sound in new [] { "LevelFailSound", "LevelCompleteSound" }) {
			Make (sound).AddComponent<AudioSource> ();
		}
		Make ("GoogleAds").AddComponent<GoogleMobileAdsDemoScript> ();
		Image ("failImg", false);
		Image ("completeImg", false);

		var game = Make ("Gameplay").AddComponent<GameplayScript> ();
		game.gameObject.AddComponent<PauseMenuScript> ();
		game.LevelTime = 120;
		game.GameButtons = new [] { "SteerLeft", "SteerRight", "SteeringWheel", "Pedals" }.Select (n => Make (n)).ToArray ();
		game.start = Make ("Start");
		game.viCollide = Make ("VideoButton");
		game.TimeText = Make ("Time").AddComponent<Text> ();
		game.ssound = Make ("GameSound");
		game.plzwait = Make ("PleaseWait", null, false);
		game.GameFailDialog = game.vide = Dialog ("GameFailDialog");
		game.GameFailDialog.AddComponent<GameFailScript> ();
		game.failanim = new [] { game.GameFailDialog };
		game.GameCompleteDialog = Dialog ("GameCompleteDialog");
		game.GameCompleteDialog.AddComponent<GameCompleteScript> ();
		game.GameCompleteDialog.AddComponent<CompleteScript2> ();
		game.companim = new [] { game.GameCompleteDialog };

		var objective = Dialog ("ObjectiveDialog", true).AddComponent<ObjectiveDialogScript> ();
		objective.ObjectiveDialog = objective.gameObject;
		objective.Objanim = new [] { objective.gameObject };

		var bus = Make ("Bus", null, true, "Player");
		bus.AddComponent<Collider> ();
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<RsetScript> ();
		var camera = Make ("Main Camera", null, true, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<EVP.VehicleCameraController> ();
		var parkingCamera = Make ("ParkingCamera", null, false);
		parkingCamera.AddComponent<Camera> ();
		var gauge = Make ("ParkingGauge", null, false).AddComponent<Image> ();
		gauge.fillAmount = 0;
		var openGate = Make ("OpenGate", null, false);

		var shared = new (string, object)[] { ("parkingImage", gauge), ("MainCamera", camera), ("ParkingCamera", parkingCamera), ("Buses", new [] { bus }) };
		var finals = new GameObject[6];
		for (int i = 1; i <= 5; i++) {
			finals [i] = Stop<FinalPositionScript> ("FinalPosition", 200, false, shared).gameObject;
			if (i == 2 || i == 4 || i == 5) {
				foreach (var marker in new [] { "posfr", "posfrb", "posflb" }) {
					Set (game, marker + i, Make (marker + i, finals [i]).transform);
				}
			}
		}
		for (int i = 1; i <= 5; i++) {
			var parking = Stop<ParkingPositionScript> ("ParkingPosition", 50, true, shared);
			parking.OpenGateButton = openGate;
			for (int j = 1; j <= 5; j++) {
				Set (parking, "bus" + j + "FinalPosition", finals [j]);
			}
			Set (game, "bus" + i + "parkingpos", parking.gameObject);
		}

		var checkpoint = Make ("Checkpoint");
		checkpoint.transform.position = new Vector3 (0, 0, 120);
		checkpoint.transform.rotation = Quaternion.Euler (0, 90, 0);
		checkpoint.AddComponent<ChkPointScript> ().chkp = Make ("CheckpointMarker", checkpoint);
		Make ("Wall").AddComponent<ColliderHandler> ();
		Make ("Water").AddComponent<FailScript3> ();
		Make ("Cliff").AddComponent<GameFailedScript2> ().dia = game.GameFailDialog;
	}

	// A stop: its marker (child 0), three passengers tagged "passengers" and the place they walk to,
	// its script wired to the level's shared objects.
	static T Stop<T> (string name, float z, bool passengersShown, (string field, object value)[] shared) where T : MonoBehaviour, new()
	{
		var stop = Make (name, null, false);
		stop.transform.position = new Vector3 (6, 0, z);
		stop.transform.rotation = Quaternion.Euler (0, 90, 0);
		Make ("Marker", stop);
		var characters = Make ("Characters", stop, passengersShown);
		for (int i = 1; i <= 3; i++) {
			var passenger = Make ("Passenger" + i, characters, true, "passengers");
			passenger.AddComponent<Collider> ();
			passenger.AddComponent<SWS.splineMove> ().enabled = false;
			passenger.AddComponent<Animator> ();
		}
		Make ("PassengerEnd", stop).AddComponent<PassengerEndPosition> ().cha = characters;
		var script = stop.AddComponent<T> ();
		foreach (var (field, value) in shared) {
			Set (script, field, value);
		}
		Set (script, "Characters", characters);
		return script;
	}
}
