// Stand-in for the ad network's interstitials: it shows nothing and writes each request to
// standard error.
using System;

public static class Ads
{
	public static void RequestInterstitial()
	{
		Console.Error.WriteLine("ads: interstitial requested");
	}
}
