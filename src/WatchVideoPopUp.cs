using UnityEngine;

/// <summary>
/// Unlock popup: shows the item InAppPurchases is set to unlock and offers a rewarded video for it.
/// </summary>
public class WatchVideoPopUp : BasePanel
{
	public UILabel itemText;
	public UITexture itemTexture;

	private void Start ()
	{
		itemText.text = Singleton<InAppPurchases>.Instance.itemToUnlockText;
		itemTexture.mainTexture = Singleton<InAppPurchases>.Instance.itemToUnlockTexture;
	}
	
	public void OnWatchVideoClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PopMenu ();
		AdvertisementManager.Instance.ShowAd (eAdsLoop.INCENTIVIZED);
	}
	
	public void OnCloseButtonClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PopMenu ();
		// No video: a surprise box click that opened this popup no longer counts.
		GameNavigationController.Instance.BroadcastMessage ("ToggleSurprizeBoxClicked");
	}
}
