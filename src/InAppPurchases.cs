using UnityEngine;

/// <summary>
/// Unlocks one item after a rewarded video, or everything once the app store says it is paid.
/// </summary>
public class InAppPurchases : MonoBehaviour
{
	public BaseItem itemToUnlock;
	public string itemToUnlockText;
	public Texture itemToUnlockTexture;
	public bool EverythingUnlocked;

	private void Awake ()
	{
		EverythingUnlocked = PlayerPrefs.GetInt ("EverythingUnlocked", 0) == 1;
	}
	
	public void purchaseEverything ()
	{
		AppStore.Purchase ("unlock_everything", OnEverythingAnswered);
	}
	
	public void RestorePurchases ()
	{
		AppStore.Restore (OnEverythingAnswered);
	}
	
	private void OnEverythingAnswered (bool paid)
	{
		if (!paid) {
			return;
		}
		foreach (BaseItem item in Singleton<GameManager>.Instance.AllItems ()) {
			item.isLocked = false;
		}
		EverythingUnlocked = true;
		PlayerPrefs.SetInt ("EverythingUnlocked", 1);
		SaveAndUpdateUI ();
	}
	
	public void UnlockItem ()
	{
		itemToUnlock.isLocked = false;
		SaveAndUpdateUI ();
		GameNavigationController.Instance.BroadcastMessage ("RewardUser");
	}
	
	private void SaveAndUpdateUI ()
	{
		Singleton<GameManager>.Instance.SaveLocks ();
		GameNavigationController.Instance.BroadcastMessage ("UpdateUIChanges");
	}
}
