// Stand-in for the Chartboost ad SDK: it caches nothing and shows nothing.
public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature)
	{
	}

	public static void cacheInterstitial(string location)
	{
	}

	public static void cacheMoreApps()
	{
	}
}
