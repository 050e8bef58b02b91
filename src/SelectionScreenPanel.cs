/*
 * Lets the player choose a cake. Start resets the selection index, shows ads and runs
 * InitializeCakeArray, which reveals each unlocked cake in the grid and records whether cakes "6"
 * to "9" are unlocked. Clicking an unlocked grid cake shows its large version and stores its index
 * for later panels. Clicking a locked one opens the watch-video popup for that cake.
 */
using UnityEngine;

public class SelectionScreenPanel : BasePanel
{
	private BaseItem itemToUnlock;
	
	public GameObject[] cakesOnScreen;
	public UITexture cakeTexture;
	public GameObject nextButton;
	public GameObject[] cakesInGrid;
	public void Start ()
	{
		
		// OnGridButtonClicked replaces this value with the index of the clicked cake.
		Singleton<GameManager>.Instance.cakeSelectionIndex = 20;
		GoogleAnalytics.LogScreenView ("SelectionScreen");
		AdvertisementManager.Instance.ShowBannerAd ();
		ShowAd ();
		InitializeCakeArray ();	
	
	}
	private void ShowAd ()
	{
		AdvertisementManager.Instance.ShowAd (eAdsLoop.MAINMENU);
	}
	public void InitializeCakeArray ()
	{
		
		int i = 0;
		// Grid slot i pairs with the i-th dictionary key, so cakesInGrid must follow the
		// dictionary's order and hold one entry per key.
		foreach (string key in Singleton<GameManager>.Instance.selectionCakeDictionary.Keys ) {
			
			if (! Singleton<GameManager>.Instance.selectionCakeDictionary[key].isLocked) {
				cakesInGrid [i].transform.GetChild (0).gameObject.SetActive (false);
				// These checks run inside the unlocked branch, so they only happen when at least
				// one cake is unlocked. They only ever set the flags to true.
				if (! Singleton<GameManager>.Instance.selectionCakeDictionary["6"].isLocked) {
					Singleton<GameManager>.Instance.sixCakeUnlock = true;
				}
				if (! Singleton<GameManager>.Instance.selectionCakeDictionary["7"].isLocked) {
					Singleton<GameManager>.Instance.sevenCakeUnlock = true;
				}
				if (! Singleton<GameManager>.Instance.selectionCakeDictionary["8"].isLocked) {
					Singleton<GameManager>.Instance.eightCakeUnlock = true;
				}
				if (! Singleton<GameManager>.Instance.selectionCakeDictionary["9"].isLocked) {
					Singleton<GameManager>.Instance.nineCakeUnlock = true;
				}
				cakesInGrid [i].SetActive (true);
			}
				i++;
		
					
		}
		
		
		
	}

	public void OnGridButtonClicked (GameObject Item)
	{
		
		itemToUnlock = Singleton<GameManager>.Instance.selectionCakeDictionary[Item.name];
		if (!Singleton<GameManager>.Instance.selectionCakeDictionary[Item.name].isLocked) {
			for (int i=0; i<cakesOnScreen.Length; i++) {
				cakesOnScreen [i].SetActive (false);
			}
			// Item.name must be a number that can serve as an index: a grid object named "4" shows
			// cakesOnScreen[4] and stores 4 as the selection. int.Parse throws on a name that is
			// not a number.
			int j = int.Parse (Item.name);
			cakesOnScreen [j].SetActive (true);
			Singleton<GameManager>.Instance.cakeSelectionIndex=j;
			nextButton.SetActive (true);
			Singleton<SoundManager>.Instance.PlayTapButtonSound ();
			
		} else {
			Singleton<InAppPurchases>.Instance.itemToUnlock=itemToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText=Singleton<GameManager>.Instance.selectionCakeDictionary[Item.name].itemName;
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=Item.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}
	}
	
	
	public void OnCakePressed ()
	{
		Singleton<SoundManager>.Instance.PlaySelectionSound ();
		EmitShineParticles.Instance.EmitTheParticles ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.IngredientsPanel);
	}
	
	
	public void ActiveWrapContent (GameObject obj)
	{
		obj.GetComponent<UIWrapContent>().enabled = true;
	}
	private void UpdateUIChanges ()
	{
		InitializeCakeArray ();
	}
	
	
}
