using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game through the host's scene and types its commands.
public class GameTests
{
	static StringWriter output;

	// A first start: no saved progress, and the app store answers "not paid".
	static string Play (params string[] commands)
	{
		PlayerPrefs.DeleteAll ();
		AppStore.paid = false;
		return Start (commands);
	}

	static string Start (params string[] commands)
	{
		Console.SetOut (output = new StringWriter ());
		Program.Build ();
		Run (commands);
		return output.ToString ();
	}

	// What the commands print.
	static string Run (params string[] commands)
	{
		int from = output.ToString ().Length;
		foreach (string command in commands) {
			Program.Command (command);
		}
		return output.ToString ().Substring (from);
	}

	static string[] Screens (string text)
	{
		return text.Split ('\n').Where (l => l.StartsWith ("screen: ")).Select (l => l.Substring (8)).ToArray ();
	}

	static T Find<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	[Fact]
	public void MainMenuTogglesTheSoundAndOpensEachScreen ()
	{
		Assert.StartsWith ("ad: banner hidden\nscreen view: MainMenu\nscreen: MainMenu\nsound: button click\n", Play ("click SoundOnBtnCallBack"));
		MainMenuPanel menu = Find<MainMenuPanel> ();
		Assert.True (menu.musicOff.activeSelf && !menu.musicOn.activeSelf);
		// Off: the store opens and closes in silence; on again: the next click is heard.
		string text = Run ("click OnClickStore", "click OnCloseButtonClicked", "click SoundOnBtnCallBack", "click OnClickPlay", "click PopMenu",
			"click OnClickPrivacyPolicy", "click PopMenu", "click OnClickFeedBack", "click PopMenu", "click OnClickDailyBonus", "click PopMenu", "click OnClickMoreGames");
		Assert.StartsWith ("screen view: StoreScreen\nscreen: Store\nscreen: MainMenu\nsound: button click\n", text);
		Assert.True (menu.musicOn.activeSelf && !menu.musicOff.activeSelf);
		Assert.Equal (new[] { "Store", "MainMenu", "SelectionScene", "MainMenu", "PrivacyPolicyPanel", "MainMenu", "RateUsPopup", "MainMenu", "DailyBonus", "MainMenu" }, Screens (text));
		Assert.EndsWith ("url: https://example.com/more-games\nsound: button click\n", text);
	}
}
