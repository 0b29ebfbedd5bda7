// Stand-in for the Heyzap ad SDK: a fetched tag is available until it is shown, and showing it
// only prints it and tells the display listener "show", then "hide".
using System;
using System.Collections.Generic;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	internal static Action<string, string> listener;

	public static void start(int flags)
	{
	}

	public static void setDisplayListener(Action<string, string> displayListener)
	{
		listener = displayListener;
	}
}

public static class HZInterstitialAd
{
	static HashSet<string> fetched = new HashSet<string>();

	public static void fetch(string tag)
	{
		fetched.Add(tag);
	}

	public static bool isAvailable(string tag) => fetched.Contains(tag);

	public static void show(string tag)
	{
		fetched.Remove(tag);
		Console.WriteLine("Heyzap: interstitial " + tag + " shown");
		HeyzapAds.listener?.Invoke("show", tag);
		HeyzapAds.listener?.Invoke("hide", tag);
	}
}
