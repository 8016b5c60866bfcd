// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; a shown ad is said on the screen.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() { return true; }
		public static void Show() { Engine.Say("ad Unity Ads"); }
	}
}
