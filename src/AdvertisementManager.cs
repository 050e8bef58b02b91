using UnityEngine;

public enum eAdsLoop
{
	MAINMENU,
	GAMEOVER,
	INCENTIVIZED
}

/// <summary>
/// The ad network's banner and ads; a watched rewarded video unlocks InAppPurchases.itemToUnlock.
/// </summary>
public class AdvertisementManager : MonoBehaviour
{
	// Set once a cake has been eaten.
	public bool firstSessionPlayed;

	public static AdvertisementManager Instance {
		get { return Singleton<AdvertisementManager>.Instance; }
	}
	
	public void ShowBannerAd ()
	{
		AdNetwork.ShowBanner ();
	}
	
	public void HideBannerAd ()
	{
		AdNetwork.HideBanner ();
	}
	
	public void ShowAd (eAdsLoop adsLoop)
	{
		if (adsLoop == eAdsLoop.INCENTIVIZED) {
			AdNetwork.ShowRewardedVideo (OnRewardedVideoFinished);
		} else {
			AdNetwork.ShowInterstitial (adsLoop.ToString ());
		}
	}
	
	private void OnRewardedVideoFinished (bool watched)
	{
		if (watched) {
			Singleton<InAppPurchases>.Instance.UnlockItem ();
		}
		GameNavigationController.Instance.BroadcastMessage ("ToggleSurprizeBoxClicked");
	}
}
