using System;
using System.Reflection;
using UnityEngine;

// The start: plays the engine's part for the GamePlayScene. Each line of standard input is a number
// of frames to play, or a UIHandler public method called as a button calls it (with true or false
// after EatButtonPressedUI); a status line follows.
public static class Program {

	static void Main () {
		// As a first install leaves it after the level selection.
		PlayerPrefs.SetInt ("UnlockedLevels", 1);
		PlayerPrefs.SetInt ("Chek", 2);
		UIHandler hud = Load ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int frames;
			if (words.Length == 0)
				continue;
			if (int.TryParse (words [0], out frames))
				Engine.Play (frames);
			else {
				MethodInfo method = typeof (UIHandler).GetMethod (words [0]);
				if (method == null) {
					Console.WriteLine ("No such button: " + words [0]);
					continue;
				}
				method.Invoke (hud, words.Length > 1 ? new object[] { bool.Parse (words [1]) } : null);
			}
			if (Application.requestedLevel == "GamePlayScene")
				hud = Load ();
			else if (Application.requestedLevel != null) {
				Console.WriteLine (Application.requestedLevel + " is not part of this code.");
				return;
			}
			Console.WriteLine ("health " + hud.lionController.LionCurrentHealth + ", energy " + hud.lionController.LionCurrentEnergy
				+ (hud.player.walking ? ", walking" : ", running") + ", level " + GameConstants.levelNo
				+ ", UnlockedLevels " + PlayerPrefs.GetInt ("UnlockedLevels") + ", Chek " + PlayerPrefs.GetInt ("Chek")
				+ ", time scale " + Time.timeScale + ", shown:" + Shown (hud.PausedController) + Shown (hud.GameoverController)
				+ Shown (hud.GamecompleteController) + Shown (hud.EatButton) + Shown (hud.frontCamera.gameObject));
		}
	}

	// Builds the scene and plays its first frame, which starts its scripts.
	static UIHandler Load () {
		Application.requestedLevel = null;
		UIHandler hud = GamePlayScene.Build ();
		Engine.Play (1);
		return hud;
	}

	static string Shown (GameObject obj) {
		return obj.activeSelf ? " " + obj.name : "";
	}
}
