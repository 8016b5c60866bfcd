// Stand-in for the AdmobAds component (Google AdMob): its banner and interstitial are said on the screen.
using UnityEngine;

public class AdmobAds : MonoBehaviour
{
	public void ShowBanner() { Engine.Say("ad AdMob banner shown"); }
	public void HideBanner() { Engine.Say("ad AdMob banner hidden"); }
	public void ShowInterstitial() { Engine.Say("ad AdMob interstitial"); }
}
