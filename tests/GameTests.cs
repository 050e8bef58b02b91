/*
 * These xUnit tests drive the game by feeding text commands to Program.Command after
 * Program.Build, then check two things: the lines the game writes to the console (screens, sounds,
 * ads, urls) and the state of scene objects found afterwards. Play resets PlayerPrefs and the
 * AppStore.paid flag and then calls Start, while Start rebuilds the game without clearing
 * anything, so a test can check that saved progress survives a restart. Run returns only the text
 * its own commands wrote. Parallel runs are turned off because every test shares the static
 * writer, the console, PlayerPrefs and AppStore.paid.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game through the host's scene and types its commands.
public class GameTests
{
	/// <summary>
	/// Start replaces this writer and Run and Lines read from it, so Run only works after Play or
	/// Start has been called in the same test.
	/// </summary>
	static StringWriter output;
	/// <summary>
	/// These commands take the game from the main menu to the icing screen: play, pick cake 2,
	/// press it, drag the mixer, wait out the seven seconds of mixing, then press next twice, which
	/// opens BakingPanel and then IcingAndDecorationPanel.
	/// </summary>
	static readonly string[] toIcing = { "click OnClickPlay", "click OnGridButtonClicked 2", "click OnCakePressed", "click OnMixerDrag", "wait 7", "click OnNextButtonClicked", "click OnNextButtonClicked" };

	// A first start: nothing saved, and the app store answers "not paid".
	static string Play (params string[] commands)
	{
		// Clearing saved data and the paid flag makes every Play a first start, whatever earlier
		// tests left behind.
		PlayerPrefs.DeleteAll ();
		AppStore.paid = false;
		return Start (commands);
	}

	/// <summary>
	/// PlayerPrefs is left as it is here, which is why ProgressSurvivesARestart can see an unlock
	/// saved by the earlier Play.
	/// </summary>
	static string Start (params string[] commands)
	{
		// A fresh writer means the returned text holds only output from this build onward.
		Console.SetOut (output = new StringWriter ());
		Program.Build ();
		Run (commands);
		return output.ToString ();
	}

	static string Run (params string[] commands)
	{
		// The current length marks where new output begins. For example, if 120 characters were
		// written before, Substring(120) returns only what these commands added.
		int from = output.ToString ().Length;
		// Commands run in order, and each is one whole string such as "wait 7" or "tap 640 360".
		Array.ForEach (commands, Program.Command);
		return output.ToString ().Substring (from);
	}

	/// <summary>
	/// The text is split on '\n', and lines that start with the prefix are kept with the prefix
	/// removed. For example, "screen: Store" with "screen: " gives "Store".
	/// </summary>
	static string[] Lines (string text, string start)
	{
		return text.Split ('\n').Where (l => l.StartsWith (start)).Select (l => l.Substring (start.Length)).ToArray ();
	}

	static T Find<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	static GameObject Child (GameObject parent, int index)
	{
		// The index counts the transform's children in order, and these tests use child 0 of a
		// grid tile as its lock icon.
		return parent.transform.GetChild (index).gameObject;
	}

	[Fact]
	public void MainMenuTogglesTheSoundAndOpensEachScreen ()
	{
		// Play's output begins with the banner being hidden and the main menu being shown, before
		// the sound toggle takes effect.
		Assert.StartsWith ("ad: banner hidden\nscreen view: MainMenu\nscreen: MainMenu\n", Play ("click SoundOnBtnCallBack"));
		MainMenuPanel menu = Find<MainMenuPanel> ();
		// One toggle click turns music off.
		Assert.True (menu.musicOff.activeSelf && !menu.musicOn.activeSelf);
		string text = Run ("click OnClickStore", "click OnCloseButtonClicked", "click SoundOnBtnCallBack", "click OnClickPlay", "click PopMenu",
			"click OnClickPrivacyPolicy", "click PopMenu", "click OnClickFeedBack", "click PopMenu", "click OnClickDailyBonus", "click PopMenu", "click OnClickMoreGames");
		Assert.StartsWith ("screen view: StoreScreen\nscreen: Store\nscreen: MainMenu\nsound: button click\n", text);
		// The second SoundOnBtnCallBack in the run above turns music back on.
		Assert.True (menu.musicOn.activeSelf);
		// Each PopMenu returns to MainMenu, so screen names alternate between a menu target and
		// MainMenu.
		Assert.Equal ("Store MainMenu SelectionScene MainMenu PrivacyPolicyPanel MainMenu RateUsPopup MainMenu DailyBonus MainMenu", string.Join (" ", Lines (text, "screen: ")));
		Assert.Contains ("url: https://example.com/more-games", text);
	}

	[Fact]
	public void PickingAnOpenCakeShowsItAndALockedOneOffersItsUnlock ()
	{
		Assert.Contains ("ad: banner shown\nad: interstitial MAINMENU\n", Play ("click OnClickPlay", "click OnGridButtonClicked 7"));
		SelectionScreenPanel selection = Find<SelectionScreenPanel> ();
		// Only cakes 0 to 2 start open: the lock icon is hidden for indices 0, 1 and 2 and shown
		// for indices 3 through 9.
		Assert.Equal (Enumerable.Range (0, 10).Select (i => i > 2), selection.cakesInGrid.Select (t => Child (t, 0).activeSelf));
		// A locked tile opens the watch-video popup, which shows that cake's name and its tile
		// texture.
		Assert.Equal ("Lemon Cake tile 7", Find<WatchVideoPopUp> ().itemText.text + " " + Find<WatchVideoPopUp> ().itemTexture.mainTexture.name);
		Run ("click OnCloseButtonClicked", "click OnGridButtonClicked 2");
		Assert.Equal (new[] { "cake 2" }, selection.cakesOnScreen.Where (c => c.activeSelf).Select (c => c.name));
		Assert.True (selection.nextButton.activeSelf);
		Assert.EndsWith ("sound: selection\nparticles: ShineParticles\nscreen view: IngridientsScreen\nscreen: IngredientsPanel\n", Run ("click OnCakePressed"));
	}

	[Fact]
	public void MixingAlternatesTheMixerForSevenSecondsThenShowsNext ()
	{
		// The first four commands stop right after the mixer drag, so the last sound is mixing.
		Assert.EndsWith ("sound: mixing\n", Play (toIcing.Take (4).ToArray ()));
		IngridientsPanel panel = Find<IngridientsPanel> ();
		TweenPosition[] moves = panel.mixer.GetComponents<TweenPosition> ();
		Assert.False (panel.mixer.GetComponent<BoxCollider> ().enabled);
		// While mixing, the mixer's collider is off and only its first position tween runs.
		Assert.True (panel.ingrideintsInBowl.All (t => t.enabled) && panel.mixture.enabled && moves [0].enabled && !moves [1].enabled);
		Run ("wait 1");
		// After one second the second tween is on and the next button is still hidden.
		Assert.True (moves [1].enabled && !panel.nextButton.activeSelf);
		// One second plus six more makes the seven seconds of mixing, which ends with a single
		// stop sound.
		Assert.Equal (new[] { "mixing stopped" }, Lines (Run ("wait 6"), "sound: "));
		Assert.True (panel.nextButton.activeSelf);
		Assert.Equal (new[] { "BakingPanel", "IcingAndDecorationPanel" }, Lines (Run ("click OnNextButtonClicked", "click OnNextButtonClicked"), "screen: "));
	}

	[Fact]
	public void DecoratingStacksOpenAddOnsAndHandsThemToTheFinalScreen ()
	{
		Play (toIcing);
		// Cherry and Heart are stacked on the cake, while Star brings up the unlock popup checked
		// below.
		Run ("click OnAddonClicked Cherry", "click OnAddonClicked Heart", "click OnAddonClicked Star");
		IcingAndDecorationPAnel icing = Find<IcingAndDecorationPAnel> ();
		Assert.Equal ("cake 2", icing.cakeTexture.mainTexture.name);
		UITexture second = Child (icing.itemsParent, 1).GetComponent<UITexture> ();
		// The second placed add-on is named by its index "1", uses the Heart texture and is 64
		// wide.
		Assert.Equal ("1 Heart 64", second.gameObject.name + " " + second.mainTexture.name + " " + second.width);
		Assert.Equal ("Star", Find<WatchVideoPopUp> ().itemText.text);
		Assert.Equal (new[] { "IcingAndDecorationPanel", "FinalEatingPanel", "MainMenu" }, Lines (Run ("click OnCloseButtonClicked", "click OnNextButtonClicked", "click OnHomeButtonClicked"), "screen: "));
	}

	[Fact]
	public void EatingBitesTheCapturedCakeAndReplayGoesBackToSelection ()
	{
		Play (toIcing);
		// The interstitial is only seen once a second has passed on the final screen.
		Assert.Contains ("sound: final\nscreen view: FinalScreen\nad: interstitial GAMEOVER\n", Run ("click OnAddonClicked Cherry", "click OnNextButtonClicked", "wait 1"));
		FinalEatingPanel final = Find<FinalEatingPanel> ();
		Assert.True (final.buttonsPanel.activeSelf && final.lockNextButton.activeSelf && !final.unlockNextButton.activeSelf);
		Assert.Equal ("0", Child (Child (final.cakeParent, 0), 0).name);
		// Taps are given in screen coordinates, and the bite output is read from the text these
		// commands produce.
		string text = Run ("wait 0.5", "tap 640 360", "tap 1300 10");
		Assert.False (final.cakeParent.activeSelf);
		Assert.Equal (Screen.width, final.mpaint.GetComponent<Renderer> ().material.mainTexture.width);
		Assert.Equal (new[] { "1245 pixels" }, Lines (text, "eaten: "));
		Run ("click PLayAgainLockedButton");
		Assert.Equal ("Pineapple Cake", Find<WatchVideoPopUp> ().itemText.text);
		// The private capture is read through reflection before replay, so that its destruction
		// can be checked afterwards.
		object capture = typeof (FinalEatingPanel).GetField ("tex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (final);
		text = Run ("click OnCloseButtonClicked", "click OnShareButtonClicked", "click OnReplayButtonClicked");
		// The capture is destroyed with its panel.
		Assert.True (capture is Texture2D texture && texture == null);
		Assert.Contains ("share: Hey", text);
		Assert.Equal ("SelectionScene", Lines (text, "screen: ").Last ());
	}

	[Fact]
	public void ClosingTheUnlockPopupUnlocksNothingAndWatchingItsVideoUnlocks ()
	{
		Play ("click OnClickPlay", "click OnGridButtonClicked 7", "click OnCloseButtonClicked");
		// Child 0 of grid tile 7 is that cake's lock icon.
		GameObject lockIcon = Child (Find<SelectionScreenPanel> ().cakesInGrid [7], 0);
		Assert.True (lockIcon.activeSelf);
		Run ("click OnGridButtonClicked 7", "click OnWatchVideoClicked", "click OnGridButtonClicked 7");
		Assert.False (lockIcon.activeSelf);
		Assert.True (Find<SelectionScreenPanel> ().cakesOnScreen [7].activeSelf);
	}

	[Fact]
	public void ProgressSurvivesARestart ()
	{
		Play ("click OnClickPlay", "click OnGridButtonClicked 7", "click OnWatchVideoClicked");
		// Start keeps the saved unlock from the Play above.
		Start ("click OnClickPlay");
		Assert.False (Child (Find<SelectionScreenPanel> ().cakesInGrid [7], 0).activeSelf);
	}

	[Fact]
	public void StoreUnlocksACakeByVideoAndThenGreysItsButton ()
	{
		Play ("click OnClickStore", "click OnCategoryTwoClicked", "click OnClickStore");
		UITexture[] buttons = Find<StorePanel> ().watchVideoButtons;
		// After the video for category two, only the second store button is disabled.
		Assert.Equal (new[] { true, false, true }, buttons.Select (b => b.GetComponent<UIButton> ().isEnabled));
		Assert.Equal ("watch video greyed", buttons [1].mainTexture.name);
	}

	[Fact]
	public void UnlockEverythingOpensAllOnlyOncePaid ()
	{
		Assert.Contains ("app store: buy unlock_everything: not paid", Play ("click OnClickStore", "click OnUnlockEverythingClicked"));
		// Without payment the purchase fails and 11 items stay locked.
		Assert.Equal (11, Find<GameManager> ().AllItems ().Count (i => i.isLocked));
		AppStore.paid = true;
		Run ("click OnClickStore", "click OnUnlockEverythingClicked", "click OnClickStore");
		Assert.DoesNotContain (Find<GameManager> ().AllItems (), i => i.isLocked);
		// The unlock is stored under this PlayerPrefs key, so it outlasts a restart.
		Assert.Equal (1, PlayerPrefs.GetInt ("EverythingUnlocked", 0));
		Assert.False (Find<StorePanel> ().buyButton.isEnabled);
	}

	[Fact]
	public void RestoreOpensEverythingOncePaid ()
	{
		Play ("click OnClickStore");
		AppStore.paid = true;
		Run ("click OnRestoreButtonClicked");
		Assert.DoesNotContain (Find<GameManager> ().AllItems (), i => i.isLocked);
	}

	[Fact]
	public void SurpriseBoxOffersTheFirstLockedCakeUntilItsOwnVideoIsWatched ()
	{
		// At 2.9 seconds the box is still hidden, and the next 0.2 seconds bring it up with
		// particles.
		Play ("wait 2.9");
		// Last picks the newest object with this name from GameObject.all.
		GameObject box = GameObject.all.Last (g => g.name == "SurprizeBox");
		Assert.False (box.activeSelf);
		Assert.Contains ("particles", Run ("wait 0.2", "click OnSurprizeBoxClicked"));
		Assert.Equal ("Red Velvet Cake", Find<WatchVideoPopUp> ().itemText.text);
		// Closed without its video, the box's click does not count for the store's video.
		Run ("click OnCloseButtonClicked", "click OnClickStore", "click OnCategoryOneClicked", "wait 20");
		// After 20 more seconds the box is active again and its scale tween is partway through.
		Assert.True (box.activeSelf && box.GetComponent<TweenScale> ().factor < 1);
		Run ("click OnSurprizeBoxClicked", "click OnWatchVideoClicked");
		// Watching the box's own video hides the box and unlocks entry "6".
		Assert.False (box.activeSelf || Find<GameManager> ().selectionCakeDictionary ["6"].isLocked);
		// The surprise box count saved in PlayerPrefs is now 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("SBOX_ITEMS", 0));
	}
}
