/*
 * Builds a fresh gameplay scene in code and returns its HUD, so callers can press its buttons and
 * play frames. It clears the engine, then creates the lion with its controllers, the cub with its
 * agent and three flee points, a Damage overlay and the HUD, and wires the HUD's fields to them.
 * No script runs here: each one starts on the first frame played afterwards, in the order its
 * object was created.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds the GamePlayScene as its scene file would wire it, on an empty scene; Unity scenes are not
// written here. The lion stands at the origin, the cub within its Range.
public static class GamePlayScene {

	public static UIHandler Build () {
		// Clear empties the object list and the log, so objects from an earlier Build stop ticking
		// and drop out of Find. PlayerPrefs, Time.timeScale and GameConstants.levelNo keep their
		// values.
		Engine.Clear ();
		GameObject lion = new GameObject ("Lion");
		lion.tag = "Player";
		lion.AddComponent<Animation> ();
		LionController lionController = lion.AddComponent<LionController> ();
		lionController.healthBar = new GameObject ("HealthBar");
		lionController.healthBar.AddComponent<Animator> ();
		lionController.EatingBar = new GameObject ("EatingBar");

		GameObject cub = new GameObject ("Cub");
		cub.transform.position = new Vector3 (5, 0, 0);
		cub.AddComponent<NavMeshAgent> ();
		cub.AddComponent<Animation> ();
		childOfPanther cubScript = cub.AddComponent<childOfPanther> ();
		cubScript.RunAnimString = "Run";
		cubScript.IdleAnimString = "Idle";
		cubScript.IdleAnimationNames = new string[] { "Sit", "Sniff" };
		// From the cub at (5,0,0) these points lie 15, about 20.6 and 25 units away.
		cubScript.randomPoint = new Transform[] { Point (20, 0), Point (0, 20), Point (-20, 0) };

		// No field holds this overlay, and the tests reach it by name through GameObject.Find.
		new GameObject ("Damage").AddComponent<Image> ();

		UIHandler hud = new GameObject ("HUD").AddComponent<UIHandler> ();
		hud.player = lion.AddComponent<ThirdPersonController> ();
		hud.lionController = lionController;
		hud.AnimalController = cub.AddComponent<Animals> ();
		hud.animationcontrolerScript = lion.AddComponent<AnimationController> ();
		hud.EatButton = new GameObject ("EatButton");
		hud.ShiftButton = new GameObject ("ShiftButton");
		hud.ShiftButton.AddComponent<Image> ().color = new Color (0f, 1f, 0f, 1f);
		hud.mainCamera = new GameObject ("MainCamera").AddComponent<Camera> ();
		hud.frontCamera = new GameObject ("FrontCamera").AddComponent<Camera> ();
		hud.ButtonAudioClip = new AudioClip { name = "Button" };
		hud.lionDeathAudioClip = new AudioClip { name = "Death" };
		hud.lionJumpAudioClip = new AudioClip { name = "Jump" };
		hud.TigerRoarAudioClip = new AudioClip { name = "Roar" };
		hud.lionHitAudioClip = new AudioClip { name = "Hit" };
		hud.PausedController = new GameObject ("Paused");
		hud.GameoverController = new GameObject ("Gameover");
		hud.GamecompleteController = new GameObject ("Gamecomplete");
		return hud;
	}

	static Transform Point (float x, float z) {
		GameObject point = new GameObject ("Point");
		point.transform.position = new Vector3 (x, 0, z);
		return point.transform;
	}
}
