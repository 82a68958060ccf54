// Stand-in for the Chartboost ad service's SDK, which cannot be had here: it shows no ad; each call
// writes one line to standard output naming the call and the location.
using System;

namespace ChartboostSDK {
public class CBLocation {
	public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
	readonly string name;
	CBLocation(string name) { this.name = name; }
	public override string ToString() => name;
}

public static class Chartboost {
	public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Chartboost.cacheInterstitial: " + location);
	public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost.showInterstitial: " + location);
}
}
