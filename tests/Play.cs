using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh from its first scene, as the example does, and plays typed commands.
public abstract class Play
{
	readonly StringWriter screen = new StringWriter(), log = new StringWriter();

	protected Play()
	{
		Scenes.Register();
		Engine.Screen = screen;
		Engine.Log = log;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Engine.Start();
	}

	protected string Screen { get { return screen.ToString(); } }
	protected string Log { get { return log.ToString(); } }

	protected void Run(params string[] lines)
	{
		foreach (var line in lines) Program.Run(line);
	}

	protected static GameObject Obj(string name) { return Engine.Named(name); }

	// From the splash through the main menu and the level select into a level, its objective shown.
	protected void ToLevel(int level)
	{
		Run("wait 3", "send MainMenu PlayBtn", "send Levels Level" + level, "wait 5.1");
		Assert.Equal("Level" + level, Application.loadedLevelName);
	}

	// The screen's ad lines from the given point on, banners left out.
	protected string[] Ads(int from = 0)
	{
		return Screen.Substring(from).Split('\n').Where(l => l.StartsWith("ad ") && !l.Contains("banner")).ToArray();
	}

	// A paid purchase, as only a test's own call can play it.
	protected static void Buy()
	{
		var product = new Product(new ProductDefinition(IAPManager.productNoAds), true);
		IAPManager.instance.ProcessPurchase(new PurchaseEventArgs(product));
	}
}
