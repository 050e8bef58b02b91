// The start, doing Unity's part: builds the scene in code (what a Unity scene would hold), runs
// frames and turns typed lines into taps: click METHOD [NAME], wait SECONDS, tap X Y, tree.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using unitycoder_EatingPaint;

public static class Program
{
	const float frameTime = 1f / 30;
	static string topScreen;

	public static void Main ()
	{
		Build ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			Command (line);
		}
	}

	public static void Build ()
	{
		PlayerLoop.Reset ();
		topScreen = null;
		GameManager manager = Add<GameManager> ("GameManager", null);
		manager.eatingCakeImage = Image ("cake to eat", 320, 180, (x, y) => true);
		SoundManager sound = Add<SoundManager> ("SoundManager", null);
		sound.soundSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.loopSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.loopSource.clip = Clip ("mixing");
		sound.finalSound = Clip ("final");
		sound.buttonSound = Clip ("button");
		sound.buttonClickSound = Clip ("button click");
		sound.tapButtonSound = Clip ("tap");
		sound.selectionSound = Clip ("selection");
		Add<InAppPurchases> ("InAppPurchases", null);
		Add<AdvertisementManager> ("AdvertisementManager", null);
		Add<EmitShineParticles> ("ShineParticles", null).gameObject.AddComponent<ParticleSystem> ();
		// Prefabs lie under an inactive holder, so they never start.
		GameObject prefabs = Node ("Prefabs", null, false);
		int[] ten = Enumerable.Range (0, 10).ToArray (), storeCakes = { 3, 4, 5 };

		GameObject menu = Node ("MainMenu", prefabs);
		MainMenuPanel mainMenu = menu.AddComponent<MainMenuPanel> ();
		mainMenu.musicOn = Node ("musicOn", menu);
		mainMenu.musicOff = Node ("musicOff", menu, false);
		SurprizeBox box = Add<SurprizeBox> ("SurprizeBox", menu);
		box.gameObject.AddComponent<TweenScale> ();
		box.categoriesText = Enumerable.Range (6, 4).Select (i => manager.selectionCakeDictionary [i.ToString ()].itemName).ToArray ();
		box.categoriesTextures = box.categoriesText.Select (Art).ToArray ();

		GameObject selection = Node ("SelectionScene", prefabs);
		SelectionScreenPanel selectionPanel = selection.AddComponent<SelectionScreenPanel> ();
		selectionPanel.cakesOnScreen = ten.Select (i => Node ("cake " + i, selection, false)).ToArray ();
		selectionPanel.nextButton = Node ("nextButton", selection, false);
		selectionPanel.cakesInGrid = ten.Select (i => Tile (i.ToString (), selection, "tile " + i)).ToArray ();

		GameObject ingredients = Node ("IngredientsPanel", prefabs);
		IngridientsPanel ingredientsPanel = ingredients.AddComponent<IngridientsPanel> ();
		ingredientsPanel.mixer = Node ("mixer", ingredients);
		ingredientsPanel.mixer.AddComponent<BoxCollider> ();
		Tween<TweenPosition> (ingredientsPanel.mixer, 2);
		Tween<TweenScale> (ingredientsPanel.mixer, 3);
		ingredientsPanel.ingrideintsInBowl = new[] { "flour", "eggs", "sugar" }.SelectMany (n => Tween<TweenAlpha> (Node (n, ingredients), 1)).ToArray ();
		ingredientsPanel.mixture = Tween<TweenColor> (Node ("mixture", ingredients), 1) [0];
		ingredientsPanel.nextButton = Node ("nextButton", ingredients, false);
		ingredientsPanel.mixerGesture = Node ("mixerGesture", ingredients);

		GameObject baking = Node ("BakingPanel", prefabs);
		baking.AddComponent<BakingPanel> ();

		GameObject icing = Node ("IcingAndDecorationPanel", prefabs);
		IcingAndDecorationPAnel icingPanel = icing.AddComponent<IcingAndDecorationPAnel> ();
		icingPanel.cakesOnScreen = ten.Select (i => Art ("cake " + i)).ToArray ();
		icingPanel.cakeTexture = Add<UITexture> ("cake", icing);
		icingPanel.itemsParent = Node ("itemsParent", icing);
		icingPanel.addOnItems = Add<UITexture> ("addOn", prefabs).gameObject;
		icingPanel.decorationInGrid = manager.decorationDictionary.Keys.Select (n => Tile (n, icing, n)).ToArray ();

		GameObject final = Node ("FinalEatingPanel", prefabs);
		final.AddComponent<UIPanel> ();
		FinalEatingPanel finalPanel = final.AddComponent<FinalEatingPanel> ();
		finalPanel.cakeParent = Node ("cakeParent", final);
		finalPanel.mpaint = Add<EatingPaint> ("eatingSurface", final);
		finalPanel.mpaint.enabled = false;
		finalPanel.mpaint.gameObject.AddComponent<Renderer> ().material = new Material ();
		finalPanel.mpaint.customBrush = Image ("bite", 40, 40, (x, y) => (x - 20) * (x - 20) + (y - 20) * (y - 20) < 400);
		finalPanel.buttonsPanel = Node ("buttonsPanel", final, false);
		finalPanel.unlockNextButton = Node ("nextButton", final);
		finalPanel.lockNextButton = Node ("lockedNextButton", final);
		finalPanel.frame = storeCakes.Select (i => Art ("frame " + i)).ToArray ();

		GameObject store = Node ("Store", prefabs);
		StorePanel storePanel = store.AddComponent<StorePanel> ();
		storePanel.itemsTextures = storeCakes.Select (i => Art ("cake " + i)).ToArray ();
		storePanel.watchVideoButtons = storeCakes.Select (i => Picture ("watchVideo " + i, store, "watch video")).ToArray ();
		foreach (UITexture button in storePanel.watchVideoButtons) {
			button.gameObject.AddComponent<UIButton> ();
		}
		storePanel.buyButton = Picture ("buyButton", store, "buy").gameObject.AddComponent<UIButton> ();
		storePanel.watchButtonGreyed = Art ("watch video greyed");
		storePanel.buyButtonGreyed = Art ("buy greyed");

		GameObject popup = Node ("WatchVideoPopUp", prefabs);
		WatchVideoPopUp popupPanel = popup.AddComponent<WatchVideoPopUp> ();
		popupPanel.itemText = Add<UILabel> ("itemText", popup);
		popupPanel.itemTexture = Add<UITexture> ("itemTexture", popup);

		GameObject[] plain = new[] { "RateUsPopup", "PrivacyPolicyPanel", "DailyBonus" }.Select (n => Add<BasePanel> (n, prefabs).gameObject).ToArray ();
		Add<GameNavigationController> ("UI Root", null).panels = new[] { menu, selection, ingredients, baking, icing, final, store, popup }.Concat (plain).ToArray ();
		Frame ();
	}

	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case "click":
			Click (words [1], words.ElementAtOrDefault (2));
			break;
		case "wait":
			for (int i = (int) Math.Round (Number (words [1]) / frameTime); i > 1; i--) {
				Frame ();
			}
			break;
		case "tap":
			Input.mousePosition = new Vector3 (Number (words [1]), Number (words [2]), 0);
			Input.mouseButtonDown = true;
			break;
		case "tree":
			Print (Top (), "");
			break;
		case null:
			return;
		default:
			Console.WriteLine ("unknown command: " + line);
			return;
		}
		Frame ();
		Input.mouseButtonDown = false;
	}

	static void Frame ()
	{
		PlayerLoop.Frame (frameTime);
		string top = Top ()?.name;
		if (top != topScreen) {
			Console.WriteLine ("screen: " + (topScreen = top));
		}
	}

	static GameObject Top ()
	{
		Transform root = GameNavigationController.Instance.transform;
		return root.childCount > 0 ? root.GetChild (root.childCount - 1).gameObject : null;
	}

	// The tap on a button wired to METHOD: the topmost screen that has it, else any active object.
	static void Click (string method, string name)
	{
		Transform root = GameNavigationController.Instance.transform;
		var screens = Enumerable.Range (0, root.childCount).Reverse ().Select (i => root.GetChild (i).gameObject.Hierarchy ()).Append (GameObject.all.ToList ());
		foreach (var objects in screens.Select (s => s.Where (g => g.activeInHierarchy).ToList ())) {
			MonoBehaviour target = objects.SelectMany (g => g.GetComponents<MonoBehaviour> ()).FirstOrDefault (b => b.GetType ().GetMethod (method) != null);
			if (target != null) {
				PlayerLoop.Call (target, method, name == null ? new object[0] : new object[] { objects.FirstOrDefault (g => g.name == name) });
				return;
			}
		}
		Console.WriteLine ("nothing to click: " + method);
	}

	static void Print (GameObject g, string indent)
	{
		UITexture picture = g.GetComponent<UITexture> ();
		UILabel label = g.GetComponent<UILabel> ();
		Console.WriteLine (indent + g.name + (g.activeSelf ? "" : " (hidden)") + (picture?.mainTexture != null ? " [" + picture.mainTexture.name + "]" : "") + (label != null ? " \"" + label.text + "\"" : ""));
		for (int i = 0; i < g.transform.childCount; i++) {
			Print (g.transform.GetChild (i).gameObject, indent + "  ");
		}
	}

	static float Number (string text)
	{
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	static GameObject Node (string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent) where T : Component
	{
		return Node (name, parent).AddComponent<T> ();
	}

	static T[] Tween<T> (GameObject go, int count) where T : UITweener
	{
		T[] tweens = Enumerable.Range (0, count).Select (i => go.AddComponent<T> ()).ToArray ();
		foreach (T tween in tweens) {
			tween.enabled = false;
		}
		return tweens;
	}

	static Texture Art (string name)
	{
		return new Texture { name = name };
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static UITexture Picture (string name, GameObject parent, string art)
	{
		UITexture picture = Add<UITexture> (name, parent);
		picture.mainTexture = Art (art);
		return picture;
	}

	// A grid tile with its lock icon as child 0.
	static GameObject Tile (string name, GameObject parent, string art)
	{
		GameObject tile = Picture (name, parent, art).gameObject;
		Node ("lock", tile);
		return tile;
	}

	static Texture2D Image (string name, int width, int height, Func<int, int, bool> opaque)
	{
		Texture2D image = new Texture2D (width, height, TextureFormat.ARGB32, false) { name = name };
		image.SetPixels (Enumerable.Range (0, width * height).Select (i => opaque (i % width, i / width) ? Color.white : new Color ()).ToArray ());
		return image;
	}
}
