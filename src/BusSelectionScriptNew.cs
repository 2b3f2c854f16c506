/*
 * Runs a bus-selection screen in which the player steps through five bus objects with arrow
 * buttons. Every bus but the first is gated by a PlayerPrefs flag "Bus{n}Status" (1 means
 * unlocked), bought with the "UserCash" balance through an animated confirm or not-enough-cash
 * dialog. Owning the Soomla lifetime product sets all flags at once; this is checked at start,
 * when the store finishes initializing, and when a purchase completes. Selecting an unlocked bus
 * saves SelectedBus and runs timed steps that show an interstitial and a loading image, then load
 * the saved level. A fully watched rewarded video adds cash.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using UnityEngine.Advertisements;

public class BusSelectionScriptNew : MonoBehaviour
{
	public Text cashText;
	
	public GameObject[] Exitanim;
	public GameObject[] Cashanim;

    public GameObject bar;
    public GameObject uBar;
	public GameObject BuyButton;
	public GameObject Locked;
	public GameObject mainMenu;
    public GameObject plzwait;
	/// <summary>
	/// Prices for buses 2 to 5 in order: bus n costs busPrices[n-2], so bus 2 reads index 0 and bus
	/// 5 reads index 3.
	/// </summary>
	public int[] busPrices;
    public GameObject cmra;
    public float speedFactor = 100.0f;

	public Text BusPriceText;

	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;

	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject VideoButton;

	public GameObject Bus1;
	public GameObject Bus2;
	public GameObject Bus3;
	public GameObject Bus4;
	public GameObject Bus5;
	
	/// <summary>
	/// One-based number of the bus on display (1 to 5), shared by the arrow handlers, BusStatus and
	/// the buy and select flows.
	/// </summary>
	private int currentBus;
	public GameObject unlockAll;

	void Awake()
	{

		// Either handler can unlock every bus: one runs when the store finishes initializing, the
		// other when a purchase completes.
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized; 
		StoreEvents.OnItemPurchased += onItemPurchased;
		cashText.text= " "+PlayerPrefs.GetInt("UserCash");
	} 


	void Start()
	{
		
		
		currentBus = 1;
		
		// The static flag makes Initialize run only once per app run, even when this scene is
		// loaded again.
		if (!GameConstants.soomlaInit) {
			GameConstants.soomlaInit = true;
			SoomlaStore.Initialize(new SoomlaIAPScript ());
		}
			
		
		// The unlock happens here only if the store is already initialized; otherwise
		// onSoomlaStoreInitialized repeats the same balance check later.
		if (StoreInventory.GetItemBalance (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)  > 0 ) {
			if (SoomlaStore.Initialized) {
				UnLockEveryThing ();
			}
		}
		
		// Restores normal time, so the scaled-time Invoke delays in SelectButtonClicked elapse
		// even if the scale was set to 0 elsewhere.
		Time.timeScale=1;
		currentBus=1;
		HideAllBuses ();
        Bus1.SetActive(true);
		
		cashText.text=" "+PlayerPrefs.GetInt("UserCash");
	}
	
	public void unlockAllButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        StoreInventory.BuyItem (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID);
	}
	
	/// <summary>
	/// Marks buses 2 to 5 as unlocked in PlayerPrefs, so the unlock persists across runs, and hides
	/// the unlock-all button and its bar.
	/// </summary>
	public void UnLockEveryThing()
	{
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Bus3Status", 1);
		PlayerPrefs.SetInt ("Bus4Status", 1);
		PlayerPrefs.SetInt ("Bus5Status", 1);
		
		if (unlockAll) 
		{
			unlockAll.SetActive (false);
            uBar.SetActive(false);
		} 
		else
		{
			if (unlockAll != null) 
			{
				GameObject.Find ("unlockall").SetActive (false);
			}
            GameObject.Find("uBar").SetActive(false);
			BusStatus (currentBus);
		} 
	}
	
	/// <summary>
	/// Only the lifetime product triggers the unlock; any other purchased item is ignored here.
	/// </summary>
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
		if (pvi.ItemId.Equals(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)) {
			UnLockEveryThing();
		}
	}
	
	public void onSoomlaStoreInitialized() {
		
		if (StoreInventory.GetItemBalance (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)  > 0 ) {
			UnLockEveryThing ();
		}
	}
	void Update()
	{	

		// Checked every frame, so the arrows hide at the ends of the range: the left arrow at bus
		// 1 and the right arrow at bus 5.
		if (currentBus == 1) {
			leftButton.SetActive (false);
		} else {
			leftButton.SetActive (true);
		}

		if (currentBus == 5) {
			rightButton.SetActive (false);
		} else {
			rightButton.SetActive (true);
		}

		// The video button is visible only while Unity Ads reports it can show an ad.
		if(Advertisement.IsReady())
		{
			VideoButton.SetActive(true);
			
		}else
		{
			VideoButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the next bus, advances currentBus and refreshes the lock UI. For example, starting
	/// from 3, Bus4 is shown, currentBus becomes 4, and BusStatus(4) reads Bus4Status.
	/// </summary>
	public void rightButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		if(currentBus == 1)
		{	
			print (currentBus);
			HideAllBuses();
			Bus2.SetActive(true);
		}
		else if(currentBus == 2)
		{
			HideAllBuses();
			Bus3.SetActive(true);
		}		
		else if(currentBus == 3)
		{
			HideAllBuses();
			Bus4.SetActive(true);
		}
		else if(currentBus == 4)
		{
			HideAllBuses();
			Bus5.SetActive(true);
		}

		currentBus ++;
		print (currentBus);
		if(currentBus == 1)
		{
			currentBus = 4;
		}
		BusStatus( currentBus);
	}
	
	/// <summary>
	/// Clears every bus so that only the one the caller activates next stays visible.
	/// </summary>
	void HideAllBuses()
	{
		Bus1.SetActive(false);
		Bus2.SetActive(false);
		Bus3.SetActive(false);
		Bus4.SetActive(false);
		Bus5.SetActive(false);
	}
	/// <summary>
	/// Mirrors rightButtonClicked going backwards. At bus 1 no bus changes, and the decrement to 0
	/// is clamped back to 1.
	/// </summary>
	public void LeftButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (currentBus==1)
		{	
			
		}
		else if(currentBus == 2)
		{
			HideAllBuses();
			Bus1.SetActive(true);
		}		
		else if(currentBus == 3)
		{
			HideAllBuses();
			Bus2.SetActive(true);
		}
		else if(currentBus == 4)
		{
			HideAllBuses();
			Bus3.SetActive(true);
		}
		else if(currentBus == 5)
		{
			HideAllBuses();
			Bus4.SetActive(true);
		}
		currentBus--;
		print (currentBus);
		if(currentBus ==0)
		{
			currentBus = 1 ;
		}
		BusStatus( currentBus);
	}
	

	/// <summary>
	/// Bus 1 is always free. Any other bus shows the lock, buy button, bar and price while its flag
	/// is 0; a locked bus 4, for example, shows busPrices[2] followed by "XP". GetInt returns 0 for
	/// a missing key, so a bus never bought counts as locked.
	/// </summary>
	void BusStatus(int busNumber)

	{
			if(busNumber == 1)
			{
				HideLockAndResetPriceAfterInApp();
			}
			else 
			{
				var status = PlayerPrefs.GetInt("Bus"+busNumber+"Status");
				if(status==0)
				{
					
 					Locked.SetActive(true);
					BuyButton.SetActive(true);
                    bar.SetActive(true);
					BusPriceText.text =""+busPrices[busNumber-2]+"XP";
				}
				else if(status==1)
				{
					HideLockAndResetPriceAfterInApp();
					
				}
		}
	}
	
	/// <summary>
	/// Hides the lock, the buy button and its bar, and clears the price text. The bool checks use
	/// Unity's object truthiness, which is false for unassigned or destroyed objects.
	/// </summary>
	private void HideLockAndResetPriceAfterInApp()
	{
		if(Locked)
		{
			Locked.SetActive(false);
		}
		else
		{
			
			if(Locked != null)
			{
				GameObject.Find("locked").SetActive(false);
			}
		}
		if(BuyButton)
		{
            bar.SetActive(false);
			BuyButton.SetActive(false);
		}
		else
		{
			if(BuyButton != null)
			{
				GameObject.Find("Buy").SetActive(false);
			}
		}
		
		if(BusPriceText)
		{
			BusPriceText.text = string.Empty;
			
		}
		else
		{
			if(BusPriceText != null)
			{
				GameObject.Find("BusPrice").GetComponent<Text>().text = string.Empty;
			}
		}
		
	}

	/// <summary>
	/// Compares the saved cash with the current bus's price. With cash 3000 and a price of 2500 it
	/// opens BuyDialog; with cash 2000 it opens NotEnoughCashDialog. Either way the dialog
	/// animators get Show on and Close off, and the buy controls and main menu are hidden until the
	/// dialog is dismissed.
	/// </summary>
	public void BuyButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		var currentCash = PlayerPrefs.GetInt("UserCash");
		if(currentCash >= busPrices[currentBus-2])
		{
			
			BuyDialog.SetActive(true);
			foreach (GameObject anim in Exitanim)
			{
				anim.GetComponent<Animator>().SetBool("Show",true);
				anim.GetComponent<Animator>().SetBool("Close",false);
			}
			
			
			HideLockedButtons();
			
			
			
			mainMenu.SetActive(false);
		}
		else
		{
			
			NotEnoughCashDialog.SetActive(true);
			foreach (GameObject anim in Cashanim)
			{
				anim.GetComponent<Animator>().SetBool("Show",true);
				anim.GetComponent<Animator>().SetBool("Close",false);
			}
			
			HideLockedButtons();
			
			mainMenu.SetActive(false);
			
		}
	}
	
	void HideLockedButtons()
	{
		BuyButton.SetActive(false);
        bar.SetActive(false);
		leftButton.SetActive(false);
		rightButton.SetActive(false);
	}
	
	/// <summary>
	/// Restores the controls that HideLockedButtons removed, plus the lock, because the bus on
	/// display is still unbought.
	/// </summary>
	void ShowLockedButtons()
	{
       bar.SetActive(true);
		BuyButton.SetActive(true);
		Locked.SetActive(true);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
	}
	
	/// <summary>
	/// Closes the not-enough-cash dialog animation and brings the locked-bus controls and main menu
	/// back.
	/// </summary>
	public void OkButtonNotEnoughCash()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		foreach (GameObject anim in Cashanim)
		{
			anim.GetComponent<Animator>().SetBool("Show",false);
			anim.GetComponent<Animator>().SetBool("Close",true);
		}
		ShowLockedButtons();
		mainMenu.SetActive(true);
	}
	
	/// <summary>
	/// Declining the purchase closes the buy dialog the same way and leaves the bus locked.
	/// </summary>
	public void NoButtonClickedBuyDialog()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		foreach (GameObject anim in Exitanim)
		{
			anim.GetComponent<Animator>().SetBool("Show",false);
			anim.GetComponent<Animator>().SetBool("Close",true);
		}
		
		
		ShowLockedButtons();
		
		mainMenu.SetActive(true);
	}
	
	/// <summary>
	/// Cash is not checked again here; BuyButtonClicked opens this dialog only when cash covers the
	/// price. For example, cash 3000 and a price of 2500 leave 500, which is saved and displayed.
	/// </summary>
	public void YesButtonClickedBuyDialog()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		foreach (GameObject anim in Exitanim)
		{
			anim.GetComponent<Animator>().SetBool("Show",false);
			anim.GetComponent<Animator>().SetBool("Close",true);
		}
		
		
		mainMenu.SetActive(true);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
		Locked.SetActive(false);
		BusPriceText.text = string.Empty;
		
		// Saves the unlock before the deduction, using the same key format that BusStatus and
		// SelectButtonClicked read.
		PlayerPrefs.SetInt("Bus"+currentBus+"Status",1);
		
		var currentCash = PlayerPrefs.GetInt("UserCash");
		
		currentCash = currentCash - busPrices[currentBus-2];
		
		PlayerPrefs.SetInt("UserCash",currentCash);
		
		cashText.text = ""+currentCash+"";
		
	}
	
	public void nextButtonClicked()
	{
	}
	
	/// <summary>
	/// Shows the loading image before the synchronous scene load begins.
	/// </summary>
	public void BackButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        Application.LoadLevel("LevelSelection");
	}
	
	public void SelectButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        int busStatus = PlayerPrefs.GetInt("Bus" + currentBus + "Status");

        // Bus 1 needs no flag; a locked bus is sent to the buy flow instead of starting play.
        if (busStatus == 1 || currentBus == 1)
        {
            PlayerPrefs.SetInt("SelectedBus", currentBus);
            int modeSel = PlayerPrefs.GetInt("ModeSelection");
            plzwait.SetActive(true);
            // Timed steps: at 0.4 s the wait panel hides and the interstitial shows, at 0.5 s the
            // loading image appears, and at 1 s the level loads. Invoke finds these methods by
            // their string names.
            Invoke("adsclling", 0.4f);
            Invoke("loading", 0.5f);
            Invoke("levelload", 1);
        }
        else
        {
            BuyButtonClicked();
        }			
	}
    public void adsclling()
    {
        plzwait.SetActive(false);
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
    }
    public void loading()
    {
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
    }
    public void levelload()
    {
        // Defaults to level 1, which loads scene "Level1" when no CurrentLevel has been saved.
        int levelNum = PlayerPrefs.GetInt("CurrentLevel", 1);
        Application.LoadLevel("Level" + levelNum);
    }

	public void VideoButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Shows the rewardedVideo placement only when it is ready; HandleShowResult receives the
        // outcome.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
	}

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a fully watched ad pays: 1200 cash becomes 1700. A skipped or failed ad adds
            // nothing.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                var currentCash = PlayerPrefs.GetInt("UserCash");
                currentCash = currentCash + 500;
                PlayerPrefs.SetInt("UserCash", currentCash);
                cashText.text = "" + currentCash + "";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
