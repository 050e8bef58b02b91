/*
 * Shows a timed surprise icon that offers the next locked cake among "6" to "9". Start saves the
 * index of the first locked one under "SBOX_ITEMS" and, if there is one, shows the icon after 3
 * seconds; the icon shrinks away 20 seconds later and is hidden one second after that. A click
 * scans forward from the saved index and opens the watch-video popup for the first locked cake.
 * RewardUser then stores the following index.
 */
using UnityEngine;
using System.Collections.Generic;
public class SurprizeBox : MonoBehaviour
{
	private int itemsToUnlockCount;
	public string[] categoriesText;
	public Texture[] categoriesTextures;
	

	
	private bool surprizeBoxUsed;
	private bool surprizeBoxClick;
	
	private int surprizeBoxItemIndex;
	
	
	private List<BaseItem> itemsToUnlock;
	
	private void Start ()
	{ 
		itemsToUnlock = new List<BaseItem> ();
		itemsToUnlock.Add (Singleton<GameManager>.Instance.selectionCakeDictionary ["6"]);
		itemsToUnlock.Add (Singleton<GameManager>.Instance.selectionCakeDictionary["7"]);
		itemsToUnlock.Add (Singleton<GameManager>.Instance.selectionCakeDictionary["8"]);
		itemsToUnlock.Add (Singleton<GameManager>.Instance.selectionCakeDictionary["9"]);
		
		itemsToUnlockCount=itemsToUnlock.Count ;
		
		int itemIndex=0;
		int i=0;
		// i stops at the first locked item, or reaches itemsToUnlockCount (4) when all are
		// unlocked, so an itemIndex of 4 means nothing is left to offer.
		for(;i<itemsToUnlockCount;i++){

			if(itemsToUnlock[i].isLocked)
			{
				break;
			}
				
		}
		
		itemIndex=i;
			
		PlayerPrefs.SetInt ("SBOX_ITEMS", itemIndex);
		PlayerPrefs.Save ();
		gameObject.SetActive (false);
		
		if (itemIndex < itemsToUnlockCount) {
			if (!surprizeBoxUsed) {
				if (AdvertisementManager.Instance.firstSessionPlayed) {
					Invoke ("TurnOnIcon", 3f);
				} else {
					Invoke ("TurnOnIcon", 3f);
				}
			}
		} else {
			gameObject.SetActive (false);
		}
	}
	
	private void TurnOnIcon ()
	{
		
		EmitShineParticles.Instance.EmitTheParticles ();
		gameObject.SetActive (true);
		Invoke ("TurnOffIcon", 20f);
	}

	private void TurnOffIcon ()
	{
		gameObject.GetComponent<TweenScale>().PlayReverse();
		Invoke ("TurnOffSurprizeBox", 1f);
	}
	
	
	public void OnSurprizeBoxClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		surprizeBoxClick = true;
		int itemIndex = PlayerPrefs.GetInt ("SBOX_ITEMS", 0);
		
		
		int i=itemIndex;
		// The scan starts from the saved index and skips cakes unlocked since then. For example, a
		// saved 1 with "7" unlocked and "8" locked gives index 2, cake "8", and a
		// surprizeBoxItemIndex of 3.
		for(;i<itemsToUnlockCount;i++){

			if(itemsToUnlock[i].isLocked)
			{
		
				break;
			}
				
		}
		itemIndex=i;
		
		
		
		PlayerPrefs.SetInt ("SBOX_ITEMS", itemIndex);
		PlayerPrefs.Save ();
		if (itemIndex < itemsToUnlockCount) {
			Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock [itemIndex];
		
			// categoriesText and categoriesTextures must hold one entry per cake, in the same
			// order as itemsToUnlock.
			Singleton<InAppPurchases>.Instance.itemToUnlockText =categoriesText [itemIndex];
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = categoriesTextures[itemIndex];
			surprizeBoxItemIndex=itemIndex+1;
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}
	}
	public void TurnOffSurprizeBox ()
	{
		surprizeBoxUsed = true;
		gameObject.SetActive (false);
		
	}
	public void RewardUser ()
	{
		// Acts only after a click. ToggleSurprizeBoxClicked clears the flag, so a later call does
		// nothing.
		if (surprizeBoxClick) {
			PlayerPrefs.SetInt ("SBOX_ITEMS", surprizeBoxItemIndex);
			TurnOffSurprizeBox();
		}
		
		
	}
	
	
	public void ToggleSurprizeBoxClicked ()
	{
		if (surprizeBoxClick) {
			surprizeBoxClick = false;
		}
	}
}
