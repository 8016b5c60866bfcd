// Stand-in for the Chartboost SDK (ChartboostSDK): an interstitial can be shown only once one is cached.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static bool cached;

		public static bool hasInterstitial(CBLocation location) { return cached; }

		public static void cacheInterstitial(CBLocation location)
		{
			cached = true;
			Engine.Say("ad Chartboost interstitial cached");
		}

		public static void showInterstitial(CBLocation location)
		{
			cached = false;
			Engine.Say("ad Chartboost interstitial");
		}
	}
}
