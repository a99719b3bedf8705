// Stand-ins for the ad services, not rebuilt: each shows nothing and prints which ad was asked for.
using UnityEngine;

public static class AdMediator {
	public static void showInterstitial () { Engine.Print ("Ad: interstitial"); }
}

public static class AdInitializer {
	public static void ShowGameCompleteScreenAdd () { Engine.Print ("Ad: game complete"); }
	public static void ShowGameFaillScreenAdd () { Engine.Print ("Ad: game fail"); }
	public static void ShowBackToMainMenuScreenAdd () { Engine.Print ("Ad: back to main menu"); }
}
