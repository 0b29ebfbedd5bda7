// Stand-in for the AppLovin ad SDK: an interstitial is only printed.
using System;

public static class AppLovin
{
	public static void SetSdkKey(string sdkKey)
	{
	}

	public static void InitializeSdk()
	{
	}

	public static void ShowInterstitial()
	{
		Console.WriteLine("AppLovin: interstitial shown");
	}
}
