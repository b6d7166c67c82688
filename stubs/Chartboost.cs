// Stand-in for the Chartboost SDK: showing an interstitial or the more-apps page prints one line.
using System;

namespace ChartboostSDK {

public class CBLocation {
	public static readonly CBLocation Default = new CBLocation ();
	public override string ToString () => "Default";
}

public static class Chartboost {
	public static void cacheInterstitial (CBLocation location) { }
	public static void showInterstitial (CBLocation location) { Console.WriteLine ("Chartboost: interstitial at " + location); }
	public static void cacheMoreApps (CBLocation location) { }
	public static void showMoreApps (CBLocation location) { Console.WriteLine ("Chartboost: more apps at " + location); }
}
}
