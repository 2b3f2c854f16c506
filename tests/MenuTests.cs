using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Run;

// The main menu.
public class MenuTests
{
	[Fact]
	public void MenuOpensAndHidesTheDialogsAndCountsTheLaunch ()
	{
		Fresh ("MainMenu");
		Assert.True (Shown ("MainMenuButtons"));
		Assert.False (Shown ("RateUsDialog"));
		Assert.False (Shown ("ExitDialog"));
		Assert.Equal (2, PlayerPrefs.GetInt ("ShowRateDialog"));
	}
}
