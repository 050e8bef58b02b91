// Stand-ins for the outside services: Google Analytics, the NativeShare plug-in, the ad network
// and the app store. Each prints what it is asked to do; none reaches a network.
using System;

public static class GoogleAnalytics
{
	public static void LogScreenView (string screen) { Console.WriteLine ("screen view: " + screen); }
}

public class NativeShare
{
	public static readonly NativeShare Instance = new NativeShare ();
	public void ShareScreenshotWithText (string text) { Console.WriteLine ("share: " + text); }
}

public static class AdNetwork
{
	public static void ShowBanner () { Console.WriteLine ("ad: banner shown"); }
	public static void HideBanner () { Console.WriteLine ("ad: banner hidden"); }
	public static void ShowInterstitial (string placement) { Console.WriteLine ("ad: interstitial " + placement); }
	// Reports back that the video was watched to the end.
	public static void ShowRewardedVideo (Action<bool> finished)
	{
		Console.WriteLine ("ad: rewarded video watched");
		finished (true);
	}
}

// Answers every purchase and restore "not paid"; only a test's own call sets paid.
public static class AppStore
{
	public static bool paid;
	public static void Purchase (string product, Action<bool> done) { Answer ("buy " + product, done); }
	public static void Restore (Action<bool> done) { Answer ("restore", done); }
	static void Answer (string request, Action<bool> done)
	{
		Console.WriteLine ("app store: " + request + (paid ? ": paid" : ": not paid"));
		done (paid);
	}
}
