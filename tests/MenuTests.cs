using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SplashTurnsSoundOnAndOpensTheMainMenuAfterThreeSeconds()
	{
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
		Run("send MainMenu ShowBuyAds", "send MainMenu Yes");
		Assert.Contains("store purchase buynoads declined", Screen);
		Assert.True(Obj("noAds").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAds"));

		var paid = new Product(new ProductDefinition(IAPManager.productNoAds, ProductType.NonConsumable), true);
		Assert.Equal(PurchaseProcessingResult.Complete, IAPManager.instance.ProcessPurchase(new PurchaseEventArgs(paid)));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
		Assert.False(Obj("purchasesButton").activeSelf);
		Assert.Contains("ad AdMob banner hidden", Screen);
		Assert.True(Obj("yesAds").activeSelf);
		Assert.False(Obj("noAds").activeSelf);
		Run("send MainMenu Ok");
		Assert.False(Obj("yesAds").activeSelf || Obj("noAds").activeSelf || Obj("buyAds").activeSelf);
	}
}
