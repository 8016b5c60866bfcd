/*
 * Checks the splash, main menu and level select through the loaded scene name, the sound toggle
 * objects, PlayerPrefs values and lines written to Screen. Each test starts at the splash, so most
 * first wait just over three seconds to reach MainMenu. Ads and purchases are read from Screen
 * lines, and Buy plays a paid no-ads purchase directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SplashTurnsSoundOnAndOpensTheMainMenuAfterThreeSeconds()
	{
		// Sounds is set to 0 first so the splash can be seen turning it back to 1 before the scene
		// changes just after three seconds.
		GameManager.Instance.Sounds = 0;
		Run("wait 2.9");
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(1, GameManager.Instance.Sounds);
		Run("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuButtonsPlayRateQuitAndSwapTheSound()
	{
		// SoundOff mutes and swaps which toggle shows; SoundOn reverses both.
		Run("wait 3.1", "send MainMenu SoundOff", "wait 0.1");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Obj("Soundon").activeSelf);
		Assert.False(Obj("Soundoff").activeSelf);
		Run("send MainMenu SoundOn", "wait 0.1");
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(Obj("Soundon").activeSelf);
		Assert.True(Obj("Soundoff").activeSelf);

		Run("send MainMenu RateUs", "send MainMenu MoreFun");
		Assert.Contains("open https://play.google.com/store/apps/details?id=", Screen);
		Assert.Contains("open https://play.google.com/store/apps/developer?id=", Screen);

		// Exit sets Engine.Quit; clearing it lets Escape be seen setting it too.
		Run("send MainMenu Exit");
		Assert.True(Engine.Quit);
		Engine.Quit = false;
		Run("key Escape");
		Assert.True(Engine.Quit);

		Run("send MainMenu PlayBtn");
		Assert.Equal("LevelsScene", Application.loadedLevelName);
	}

	[Fact]
	public void NoAdsPurchaseIsDeclinedByTheStoreAndAPaidOneTurnsAdsOff()
	{
		Run("wait 3.1");
		Assert.True(Obj("purchasesButton").activeSelf);
		// Without Buy the store declines the purchase, so noAds shows and ShowAds stays 0.
		Run("send MainMenu ShowBuyAds", "send MainMenu Yes");
		Assert.Contains("store purchase buynoads declined", Screen);
		Assert.True(Obj("noAds").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAds"));

		// After Buy, ShowAds is 1, the purchase button and banner are hidden and yesAds replaces
		// noAds; Ok then closes all three panels.
		Buy();
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
		Assert.False(Obj("purchasesButton").activeSelf);
		Assert.Contains("ad AdMob banner hidden", Screen);
		Assert.True(Obj("yesAds").activeSelf);
		Assert.False(Obj("noAds").activeSelf);
		Run("send MainMenu Ok");
		Assert.False(Obj("yesAds").activeSelf || Obj("noAds").activeSelf || Obj("buyAds").activeSelf);
	}

	[Fact]
	public void LeavingTheLevelSelectShowsUnityAdsAdMobThenChartboostAndNoAdOnceBought()
	{
		// Any interstitial Chartboost reports is shown first and Counter is zeroed, so the
		// rotation below starts from a known point.
		if (Chartboost.hasInterstitial(CBLocation.Default)) Chartboost.showInterstitial(CBLocation.Default);
		LevelsSceneScript.Counter = 0;
		int start = Screen.Length;
		Run("wait 3.1");
		// Six trips back from the level select, each past its five-second delay, cycle Unity Ads,
		// AdMob and Chartboost twice; the first Chartboost turn reports cached.
		for (int i = 0; i < 6; i++) Run("send MainMenu PlayBtn", "wait 0.1", "send Levels Back", "wait 5.1");
		Assert.Equal(new[] { "ad Unity Ads", "ad AdMob interstitial", "ad Chartboost interstitial cached",
			"ad Unity Ads", "ad AdMob interstitial", "ad Chartboost interstitial" }, Ads(start));
		// The banner shows at each of the main menu's seven starts and the level select's six.
		Assert.Equal(13, Screen.Split("ad AdMob banner shown").Length - 1);

		Buy();
		int bought = Screen.Length;
		// After buying, one more round trip shows no ad, and the banner is hidden, not shown.
		Run("send MainMenu PlayBtn", "wait 0.1", "send Levels Back", "wait 5.1", "wait 0.1");
		Assert.Empty(Ads(bought));
		Assert.DoesNotContain("banner shown", Screen.Substring(bought));
		Assert.Contains("banner hidden", Screen.Substring(bought));
	}

	[Fact]
	public void LevelSelectOpensLevelsUpToTheSavedProgress()
	{
		// With opl at 2, the first three level buttons are open with no Lock, and every later one
		// shows its Lock.
		PlayerPrefs.SetInt("opl", 2);
		Run("wait 3.1", "send MainMenu PlayBtn", "wait 0.1");
		var levels = Obj("Levels").GetComponent<LevelsSceneScript>().levels;
		Assert.All(levels.Take(3), l => Assert.True(l.GetComponent<Button>().interactable));
		Assert.All(levels.Take(3), l => Assert.False(l.transform.FindChild("Lock").GetComponent<Image>().enabled));
		Assert.All(levels.Skip(3), l => Assert.True(l.transform.FindChild("Lock").GetComponent<Image>().enabled));

		// Loading shows during the five-second delay before Level3 loads.
		Run("send Levels Level3", "wait 4.9");
		Assert.True(Obj("Loading").activeSelf);
		Run("wait 0.2");
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectGoesBackAfterFiveSecondsOrAtEscapeAndRClearsProgress()
	{
		PlayerPrefs.SetInt("opl", 2);
		// Back also waits five seconds behind Loading; on the level select, R clears opl to 0 and
		// Escape returns to the main menu.
		Run("wait 3.1", "send MainMenu PlayBtn", "send Levels Back", "wait 4.9");
		Assert.True(Obj("Loading").activeSelf);
		Run("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("send MainMenu PlayBtn", "key R");
		Assert.Equal(0, PlayerPrefs.GetInt("opl"));
		Run("key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
