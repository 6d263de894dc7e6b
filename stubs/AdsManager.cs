// Stand-in for the ad mediation manager: the ad services are not rebuilt. Each call prints one line naming
// the ad; the rewarded call plays the video through VideoAd and the Heyzap stand-in.
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager ();

	static void Show (string ad) => MonoBehaviour.print ("[ad] " + ad);

	public void HideBanner () => Show ("banner hidden");
	public void ShowBannerAtBottom () => Show ("banner at bottom");
	public void ShowInterstitial () => Show ("interstitial");
	public void ShowUnityAddAndHeyzapp () => Show ("Unity and Heyzap interstitial");
	public void ShowAppLovinAndStartApp () => Show ("AppLovin and StartApp interstitial");
	public void ShowUnityAndAppLovin () => Show ("Unity and AppLovin interstitial");
	public void ShowHeyzapAndAppLovinAndAdmob () => Show ("Heyzap, AppLovin and AdMob interstitial");
	public void ShowUnityRewardAndAppLovinReward () => VideoAd.instance.PlayHZMediationVideoAd ();
}
