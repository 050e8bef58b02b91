/*
 * Runs the store popup for cakes "3", "4" and "5" and for the unlock-everything purchase. Start
 * greys out the watch-video button of each cake already unlocked, and greys out the buy button
 * once everything is unlocked. Each category button closes the store first; then, if that cake is
 * still locked, it fills the purchase fields and shows an incentivized ad.
 */
using UnityEngine;
using System.Collections.Generic;
public class StorePanel : BasePanel
{
	public Texture[] itemsTextures;
	public UITexture[] watchVideoButtons;
	private List<BaseItem> categoriesList;
	public UIButton buyButton;
	public Texture watchButtonGreyed;
	public Texture buyButtonGreyed;
	void Awake ()
	{
		// The list is created in Awake so it exists before Start fills it.
		categoriesList = new List<BaseItem> ();
	}
	private void Start ()
	{ 
		GoogleAnalytics.LogScreenView ("StoreScreen");
		categoriesList.Add (Singleton<GameManager>.Instance.selectionCakeDictionary ["3"]);
		categoriesList.Add (Singleton<GameManager>.Instance.selectionCakeDictionary ["4"]);
		categoriesList.Add (Singleton<GameManager>.Instance.selectionCakeDictionary["5"]);
		
		// watchVideoButtons[j] must match categoriesList[j], so the buttons follow the order "3",
		// "4", "5".
		for (int j = 0; j < categoriesList.Count; j++) {
			if (! categoriesList [j].isLocked) {
				watchVideoButtons [j].mainTexture = watchButtonGreyed;
				watchVideoButtons [j].transform.GetComponent<UIButton>().isEnabled=false;
			}
		}
		if (Singleton<InAppPurchases>.Instance.EverythingUnlocked) {//to prevent user from purchasing it again
			buyButton.isEnabled = false;
			buyButton.transform.GetComponent<UITexture> ().mainTexture = buyButtonGreyed;
		}
	}
	public void OnCategoryOneClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PopMenu ();
		// If the cake is already unlocked, the click only closes the store.
		if (categoriesList [0].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlockText=  "Pineapple Cake";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=itemsTextures[0];
			Singleton<InAppPurchases>.Instance.itemToUnlock=categoriesList[0];	
			AdvertisementManager.Instance.ShowAd (eAdsLoop.INCENTIVIZED);
		
		}	
	}
	
	public void OnCategoryTwoClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PopMenu ();
		if (categoriesList [1].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlockText= "Blueberry Cake";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=itemsTextures[1];
			Singleton<InAppPurchases>.Instance.itemToUnlock=categoriesList[1];
			AdvertisementManager.Instance.ShowAd (eAdsLoop.INCENTIVIZED);
		}
	}
	
	public void OnCategoryThreeClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PopMenu ();
		if (categoriesList [2].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlockText=  "Mango Cake";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=itemsTextures[2];
			Singleton<InAppPurchases>.Instance.itemToUnlock=categoriesList[2];			
			AdvertisementManager.Instance.ShowAd (eAdsLoop.INCENTIVIZED);
		}
	}
	public void OnUnlockEverythingClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PopMenu ();
		Singleton<InAppPurchases>.Instance.purchaseEverything ();
	}
	public void OnCloseButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PopMenu ();
	}
	
	public void OnRestoreButtonClicked()
	{
		// Unlike the other handlers, this one leaves the store open.
		Singleton<InAppPurchases>.Instance.RestorePurchases ();
	}
	
}
