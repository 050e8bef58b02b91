/*
 * Lets the player place decorations on the chosen cake. Start shows the cake picked on the
 * selection screen and hides the lock overlay of each unlocked decoration. A click either drops a
 * copy of the decoration above the cake or, if the decoration is locked, fills the purchase fields
 * and opens the watch-video popup. OnNextButtonClicked hands itemsParent, with every placed
 * decoration, to GameManager as cakeImage, which the final eating panel then clones.
 */
using UnityEngine;
public class IcingAndDecorationPAnel : BasePanel
{
	
	private BaseItem itemToUnlock;
	public Texture[] cakesOnScreen;
	public UITexture cakeTexture;
	public GameObject  itemsParent;
	public GameObject  addOnItems;
	public GameObject[] decorationInGrid;
	private int prefabCounter;

	private void Start (){
		// cakeSelectionIndex indexes cakesOnScreen, so it must be a valid index for this array.
		cakeTexture.mainTexture = cakesOnScreen [Singleton<GameManager>.Instance.cakeSelectionIndex];
		cakeTexture.MakePixelPerfect ();
	
		prefabCounter=0;
		InitializeDecorationArray ();	
		
		GoogleAnalytics.LogScreenView ("IcingAndDecorationScreen");
	}
	
	private void Update ()
	{
	
	}
	
	public void OnAddonClicked (GameObject Item)
	{
		// The clicked grid object's name is used as the dictionary key, so grid objects must be
		// named after decoration keys.
		itemToUnlock = Singleton<GameManager>.Instance.decorationDictionary[Item.name];
		Singleton<SoundManager>.Instance.PlayTapButtonSound ();
		if (! Singleton<GameManager>.Instance.decorationDictionary[Item.name].isLocked) {
			GameObject addImage=NGUITools.AddChild (itemsParent,addOnItems);
			addImage.GetComponent< UITexture>().mainTexture=Resources.Load <Texture> ("AddOns/"+Item.name);
			addImage.GetComponent <UITexture>().MakePixelPerfect ();
			// Each copy is lifted 270 units above the prefab position. It is named by
			// prefabCounter, which gives the names 0, 1, 2 and so on.
			addImage.transform.localPosition=new Vector2(addImage.transform.localPosition.x,addImage.transform.localPosition.y+270);
			addImage.name=prefabCounter.ToString ();
			prefabCounter++;
		} else {	
			Singleton<InAppPurchases>.Instance.itemToUnlock=itemToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText= Singleton<GameManager>.Instance.decorationDictionary[Item.name].itemName;           
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=Item.GetComponent<UITexture> ().mainTexture;
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}
	}
	
	public void OnNextButtonClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		Singleton<GameManager>.Instance.cakeImage =itemsParent ;
		EmitShineParticles.Instance.EmitTheParticles ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.FinalEatingPanel);
	}
	public void InitializeDecorationArray ()
	{
		int i = 0;

		// Relies on the dictionary's enumeration order matching the order of decorationInGrid. i
		// advances for every key, locked or not, so the array needs one entry per key.
		foreach (string key in Singleton<GameManager>.Instance.decorationDictionary.Keys) {
			if (! Singleton<GameManager>.Instance.decorationDictionary [key].isLocked) {
				decorationInGrid [i].transform.GetChild (0).gameObject.SetActive (false);
			}
			i++;
		}
		
	}
	



	
	public void ActiveWrapContent (GameObject obj)
	{
		obj.GetComponent<UIWrapContent>().enabled = true;
	}
	private void UpdateUIChanges ()
	{
		InitializeDecorationArray ();
	}
}
