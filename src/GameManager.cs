using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The cakes and add-ons with their saved lock state, and what passes from screen to screen.
/// </summary>
public class GameManager : MonoBehaviour
{
	public Dictionary<string, BaseItem> selectionCakeDictionary;
	public Dictionary<string, BaseItem> decorationDictionary;
	public int cakeSelectionIndex;
	public GameObject cakeImage;
	public Texture2D eatingCakeImage;
	public bool sixCakeUnlock;
	public bool sevenCakeUnlock;
	public bool eightCakeUnlock;
	public bool nineCakeUnlock;
	public string moreAppsURL = "https://example.com/more-games";
	private string[] cakeNames = { "Chocolate Cake", "Vanilla Cake", "Strawberry Cake", "Pineapple Cake", "Blueberry Cake", "Mango Cake", "Red Velvet Cake", "Lemon Cake", "Coffee Cake", "Rainbow Cake" };
	private string[] addOnNames = { "Cherry", "Candle", "Sprinkles", "Heart", "Star", "Flower", "Butterfly", "Crown" };

	private void Awake ()
	{
		// Cakes 0 to 2 and the first four add-ons are open at first.
		selectionCakeDictionary = new Dictionary<string, BaseItem> ();
		for (int i = 0; i < cakeNames.Length; i++) {
			selectionCakeDictionary.Add (i.ToString (), LoadItem (cakeNames [i], i > 2));
		}
		decorationDictionary = new Dictionary<string, BaseItem> ();
		for (int i = 0; i < addOnNames.Length; i++) {
			decorationDictionary.Add (addOnNames [i], LoadItem (addOnNames [i], i > 3));
		}
	}
	
	private BaseItem LoadItem (string itemName, bool locked)
	{
		BaseItem item = new BaseItem ();
		item.itemName = itemName;
		item.isLocked = PlayerPrefs.GetInt (itemName, locked ? 1 : 0) == 1;
		return item;
	}
	
	public IEnumerable<BaseItem> AllItems ()
	{
		return selectionCakeDictionary.Values.Concat (decorationDictionary.Values);
	}
	
	public void SaveLocks ()
	{
		foreach (BaseItem item in AllItems ()) {
			PlayerPrefs.SetInt (item.itemName, item.isLocked ? 1 : 0);
		}
		PlayerPrefs.Save ();
	}
	
	public void ShowMoreApps ()
	{
		Application.OpenURL (moreAppsURL);
	}
}
