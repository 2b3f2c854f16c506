/*
 * Xunit tests that drive the game's scenes through the static Run helpers: every test begins with
 * Fresh, which resets the host and static flags, seeds PlayerPrefs and loads a scene. The tests
 * then send input lines through Lines, which returns the printed output, or call methods directly
 * with Send, which runs no frame afterwards. Results are checked through object visibility via
 * GameObject.Find, PlayerPrefs values, Animator bools and the loaded level name. Host.Load keeps
 * PlayerPrefs and static state between loads, so tests use it to stand in for a later launch and
 * use Fresh to start clean.
 */
using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Run;

// The main menu, the selection scenes and the bus shop.
public class MenuTests
{
	[Fact]
	public void MenuOpensAndShowsTheRateDialogOnEveryThirdLaunchUntilRated ()
	{
		Fresh ("MainMenu");
		Assert.True (Shown ("MainMenuButtons"));
		Assert.False (Shown ("RateUsDialog"));
		Assert.False (Shown ("ExitDialog"));
		// After the first launch the counter reads 2, and the dialog first appears on the third
		// load.
		Assert.Equal (2, PlayerPrefs.GetInt ("ShowRateDialog"));

		Host.Load ("MainMenu");
		Assert.False (Shown ("RateUsDialog"));
		Host.Load ("MainMenu");
		Assert.True (Shown ("RateUsDialog"));
		Assert.False (Shown ("MainMenuButtons"));

		// Once AlreadyRated is set, three more loads cover a full cycle and the dialog must never
		// reappear.
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		for (int launch = 0; launch < 3; launch++) {
			Host.Load ("MainMenu");
			Assert.False (Shown ("RateUsDialog"));
		}
	}

	[Fact]
	public void RateDialogLikeRatesAndOpensTheStoreLaterOnlyCloses ()
	{
		// Seeding the counter at 3 lets the dialog case be reached on the first load, without
		// three earlier launches.
		Fresh ("MainMenu", ("ShowRateDialog", 3));
		var dialog = Script<MainMenuScriptNew> ().RateUsDialog;
		string output = Lines ("Menu.LikeButtonClicked");
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		Assert.False (dialog.activeSelf);
		AssertClosed (dialog);
		Assert.True (Shown ("MainMenuButtons"));
		// The host prints opened links, so checking the captured output confirms that Like opened
		// the store page.
		Assert.Contains ("OpenURL market://details?id=", output);

		// A fresh run clears the AlreadyRated value that Like set, so the Later case is checked
		// from zero.
		Fresh ("MainMenu", ("ShowRateDialog", 3));
		Lines ("Menu.LaterButtonClicked");
		AssertClosed (Script<MainMenuScriptNew> ().RateUsDialog);
		Assert.True (Shown ("MainMenuButtons"));
		Assert.Equal (0, PlayerPrefs.GetInt ("AlreadyRated"));
	}

	[Fact]
	public void EscapeOrQuitOpensTheExitDialogYesQuitsNoCloses ()
	{
		Fresh ("MainMenu");
		// Escape also shows an ad, which the host reports in its printed output.
		Assert.Contains ("Ad shown", Lines ("key Escape"));
		Assert.True (Shown ("ExitDialog"));
		// Dialogs open by setting the Animator's Show bool, and AssertClosed expects Show false
		// and Close true.
		Assert.True (GameObject.Find ("ExitDialog").GetComponent<Animator> ().GetBool ("Show"));
		Assert.False (Shown ("MainMenuButtons"));
		Lines ("Menu.NoButtonClicked");
		AssertClosed (Script<MainMenuScriptNew> ().ExitDialog);
		Assert.True (Shown ("MainMenuButtons"));

		// The Quit button opens the same exit dialog and hides the menu buttons, and Yes makes the
		// host print Quit.
		Lines ("Menu.QuitButtonClicked");
		Assert.False (Shown ("MainMenuButtons"));
		Assert.Contains ("Quit", Lines ("Menu.YesButtonClicked"));
	}

	[Fact]
	public void PlayFreeModeAndMoreApps ()
	{
		Fresh ("MainMenu");
		Lines ("Menu.PlayButtonClicked");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("ModeSelection"));

		Fresh ("MainMenu");
		Lines ("Menu.FreeModeButtonClicked");
		Assert.Equal ("Environment Selection", Application.loadedLevelName);
		// The default of -1 tells an explicit 0 from a key that was never written.
		Assert.Equal (0, PlayerPrefs.GetInt ("ModeSelection", -1));
		// Reloading rather than calling Fresh keeps the preferences written by the free-mode step.
		Host.Load ("MainMenu");
		Assert.Contains ("OpenURL market://search?q=pub:", Lines ("Menu.MoreAppsButtonClicked"));
	}

	[Fact]
	public void SlideshowShowsOneImageAtATimeEverySixSeconds ()
	{
		Fresh ("MainMenu");
		// Each pass advances 6 seconds (0.1 + 5.9) and samples just after the switch. The fifth
		// pass expects img1 again, so the slideshow wraps after img4.
		foreach (int expected in new [] { 1, 2, 3, 4, 1 }) {
			Lines ("wait 0.1");
			// Exactly one of img1 to img4 may be active at each sample.
			Assert.Equal (new [] { "img" + expected }, Enumerable.Range (1, 4).Select (i => "img" + i).Where (Shown));
			Lines ("wait 5.9");
		}
	}

	[Fact]
	public void TapHidesTheOverlayAndSwapsTheSound ()
	{
		Fresh ("MainMenu");
		Lines ("TapToStart.Tap");
		Assert.False (Shown ("BG") || Shown ("btn") || Shown ("sound0"));
		Assert.True (Shown ("sound1"));
		Assert.True (Playing ("buttonclick"));
	}

	[Fact]
	public void MenuCameraGlidesTowardItsMount ()
	{
		Fresh ("MainMenu");
		var camera = GameObject.Find ("Main Camera").transform;
		// Only 0.02 seconds after load, the camera already sits at y 0.2 and z -0.8, to four
		// decimals.
		Lines ("wait 0.02");
		Assert.Equal (0.2f, camera.position.y, 4);
		Assert.Equal (-0.8f, camera.position.z, 4);

		var mount = new GameObject ("OtherMount").transform;
		mount.position = new Vector3 (10, 0, 0);
		// setMount retargets the glide, so within 5 seconds x reaches the new mount's 10.
		Script<MenuCamControl> ().setMount (mount);
		Lines ("wait 5");
		Assert.Equal (10f, camera.position.x, 2);
	}

	[Fact]
	public void ShowroomBusSpinsAboutItsLocalX ()
	{
		Fresh ("MainMenu");
		Lines ("wait 1");
		var forward = GameObject.Find ("ShowroomBus").transform.forward;
		// Rotating forward (0,0,1) about X by θ gives (0, -sin θ, cos θ). For 500 degrees, which
		// is 140 degrees, that is about (0, -0.643, -0.766).
		double angle = 500 * Math.PI / 180;
		Assert.Equal (0f, forward.x, 3);
		Assert.Equal (-Math.Sin (angle), forward.y, 3);
		Assert.Equal (Math.Cos (angle), forward.z, 3);
	}

	[Fact]
	public void LevelSelectionLocksLevelsPastTheReachedOne ()
	{
		Fresh ("LevelSelection", ("totalLevels", 3));
		// With totalLevels 3, levels 1 to 3 are open and locks 4 to 10 stay visible.
		Assert.Equal (new [] { 4, 5, 6, 7, 8, 9, 10 }, Enumerable.Range (1, 10).Where (i => Shown ("Lock" + i)));

		// Button index 2 is stored as CurrentLevel 3. The Loading image is enabled at once, but
		// the scene changes only after a frame.
		Send (GameObject.Find ("LevelSelection"), "LevelButtonClicked", 2);
		Assert.True (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		Lines ("wait 0.02");
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("BusSelection", Application.loadedLevelName);

		Fresh ("LevelSelection");
		// Clearing the flag first shows that the back button is what sets it.
		BGScript.BGG = false;
		Lines ("LevelSelection.BackButtonClicked");
		Assert.True (BGScript.BGG);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ScrollingLevelSelectionGoesToEnvironments ()
	{
		Fresh ("LevelSelection");
		// The scroll variant uses the same plus-one offset, 4 to 5, but leads to environment
		// selection.
		Lines ("LevelScroll.LevelButtonClicked 4");
		Assert.Equal (5, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("Environment Selection", Application.loadedLevelName);
		Host.Load ("LevelSelection");
		Lines ("LevelScroll.BackButtonClicked");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void EnvironmentSelectionStoresTheEnvironment ()
	{
		Fresh ("Environment Selection");
		Lines ("Environments.EnvironmentButtonClicked 2");
		// The environment index is stored as given, with no offset.
		Assert.Equal (2, GameConstants.enviormentNo);
		Assert.Equal ("BusSelection", Application.loadedLevelName);
		Host.Load ("Environment Selection");
		Lines ("Environments.BackButtonClicked");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void BrowsingShowsEachBusLockAndPriceByItsStatus ()
	{
		// Bus 1 starts owned, and Bus3Status 1 makes bus 3 owned too.
		Fresh ("BusSelection", ("UserCash", 1500), ("Bus3Status", 1));
		Lines ("wait 0.02");
		// The initial cash text has a leading space, while the text written after a purchase has
		// none.
		Assert.Equal (" 1500", GameObject.Find ("Cash").GetComponent<Text> ().text);
		Assert.False (Shown ("Left") || Shown ("locked") || Shown ("Buy"));

		Lines ("BusShop.rightButtonClicked");
		Assert.True (Shown ("Bus2") && Shown ("Left") && Shown ("locked") && Shown ("Buy") && Shown ("bar"));
		Assert.False (Shown ("Bus1"));
		Assert.Equal ("2000XP", GameObject.Find ("BusPrice").GetComponent<Text> ().text);

		Lines ("BusShop.rightButtonClicked");
		Assert.True (Shown ("Bus3"));
		// Owned buses hide the lock, Buy button and bar, and show an empty price.
		Assert.False (Shown ("locked") || Shown ("Buy") || Shown ("bar"));
		Assert.Equal ("", GameObject.Find ("BusPrice").GetComponent<Text> ().text);

		Lines ("BusShop.rightButtonClicked");
		Assert.True (Shown ("Bus4") && Shown ("Right"));
		Assert.Equal ("6000XP", GameObject.Find ("BusPrice").GetComponent<Text> ().text);
		Lines ("BusShop.rightButtonClicked");
		// The Right arrow disappears at Bus5, the last bus.
		Assert.True (Shown ("Bus5") && !Shown ("Right"));
		Assert.Equal ("8000XP", GameObject.Find ("BusPrice").GetComponent<Text> ().text);
		Lines ("BusShop.LeftButtonClicked");
		Assert.True (Shown ("Bus4") && Shown ("Right") && !Shown ("Bus5"));
		Assert.Equal ("6000XP", GameObject.Find ("BusPrice").GetComponent<Text> ().text);
		Lines ("BusShop.LeftButtonClicked");
		Assert.True (Shown ("Bus3") && Shown ("Right"));
	}

	[Fact]
	public void BuyingTakesThePriceWhenCashIsEnoughElseSaysNotEnough ()
	{
		Fresh ("BusSelection", ("UserCash", 5000));
		var shop = Script<BusSelectionScriptNew> ();
		Lines ("BusShop.rightButtonClicked");
		// Sent directly, so the dialog state is checked without a frame in between.
		Send (shop.gameObject, "BuyButtonClicked");
		Assert.True (Shown ("BuyDialog"));
		Assert.True (shop.BuyDialog.GetComponent<Animator> ().GetBool ("Show"));
		Assert.False (Shown ("Left") || Shown ("Right") || Shown ("Buy") || Shown ("ShopButtons"));
		Lines ("BusShop.NoButtonClickedBuyDialog");
		AssertClosed (shop.BuyDialog);
		Assert.True (Shown ("Buy") && Shown ("ShopButtons"));
		Assert.Equal (5000, PlayerPrefs.GetInt ("UserCash"));

		Lines ("BusShop.BuyButtonClicked", "BusShop.YesButtonClickedBuyDialog");
		// 5000 minus bus 2's 2000 leaves 3000, and bus 2 becomes owned.
		Assert.Equal (3000, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus2Status"));
		Assert.Equal ("3000", shop.cashText.text);
		Assert.False (Shown ("locked"));

		// The remaining 3000 isn't enough for bus 3, so its status and the cash stay unchanged.
		Lines ("BusShop.rightButtonClicked", "BusShop.BuyButtonClicked");
		Assert.True (Shown ("NotEnoughCashDialog"));
		Lines ("BusShop.OkButtonNotEnoughCash");
		AssertClosed (shop.NotEnoughCashDialog);
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus3Status"));
		Assert.Equal (3000, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void SelectingAnOwnedBusLoadsTheLevelALockedOneGoesToBuy ()
	{
		// The seeded CurrentLevel decides which level scene is loaded, here Level3.
		Fresh ("BusSelection", ("CurrentLevel", 3));
		// Selecting locked bus 2 with no cash shows the not-enough-cash dialog and leaves
		// SelectedBus at 0.
		Lines ("BusShop.rightButtonClicked", "BusShop.SelectButtonClicked");
		Assert.True (Shown ("NotEnoughCashDialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedBus"));

		Lines ("BusShop.LeftButtonClicked", "BusShop.SelectButtonClicked");
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedBus"));
		Assert.True (Shown ("PleaseWait"));
		// The timing is: the interstitial shows by 0.4 seconds, the Loading image after 0.1 more,
		// and Level3 loads after a further 0.5.
		Assert.Contains ("Interstitial shown", Lines ("wait 0.4"));
		Assert.False (Shown ("PleaseWait"));
		Assert.False (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		Lines ("wait 0.1");
		Assert.True (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		Lines ("wait 0.5");
		Assert.Equal ("Level3", Application.loadedLevelName);

		Fresh ("BusSelection");
		Send (GameObject.Find ("BusShop"), "BackButtonClicked");
		Assert.True (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		Lines ("wait 0.02");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyAFinishedRewardedVideoPaysFiveHundred ()
	{
		Fresh ("BusSelection", ("UserCash", 100));
		Lines ("wait 0.02");
		Assert.False (Shown ("Video"));
		Advertisement.Initialize ("test", true);
		Lines ("wait 0.02");
		// The Video button appears only once Advertisement has been initialized.
		Assert.True (Shown ("Video"));

		Lines ("BusShop.VideoButtonClicked");
		// Finishing the video pays 500, so 100 becomes 600, and the cash label updates too.
		Assert.Equal (600, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal ("600", Script<BusSelectionScriptNew> ().cashText.text);
		Send (GameObject.Find ("BusShop"), "HandleShowResult", ShowResult.Skipped);
		// Skipped and Failed results must pay nothing.
		Send (GameObject.Find ("BusShop"), "HandleShowResult", ShowResult.Failed);
		Assert.Equal (600, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void UnlockAllIsUnpaidHereWhileAPurchaseEventUnlocksEveryBus ()
	{
		Fresh ("BusSelection");
		// Fresh clears soomlaInit, so loading the shop initializes the store.
		Assert.True (SoomlaStore.Initialized);
		Assert.Contains ("not bought", Lines ("BusShop.unlockAllButtonClicked"));
		Assert.True (Shown ("unlockall") && Shown ("uBar"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus2Status"));

		// Purchases of other items must not unlock buses.
		StoreEvents.OnItemPurchased (new PurchasableVirtualItem { ItemId = "other_item" }, "");
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus2Status"));
		StoreEvents.OnItemPurchased (new PurchasableVirtualItem { ItemId = SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID }, "");
		// Range(2, 4) covers buses 2 to 5, and all of them become owned.
		Assert.Equal (new [] { 1, 1, 1, 1 }, Enumerable.Range (2, 4).Select (i => PlayerPrefs.GetInt ("Bus" + i + "Status")));
		Assert.False (Shown ("unlockall") || Shown ("uBar"));

		// Host.Load keeps soomlaInit set, so a reload must not raise the store-initialized event
		// again.
		int initialised = 0;
		StoreEvents.OnSoomlaStoreInitialized += () => initialised++;
		Host.Load ("BusSelection");
		Assert.Equal (0, initialised);
	}
}
