using UnityEngine;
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
}
