/*
 * Tests the HUD by calling its button methods directly on a scene from GamePlayScene, then playing
 * frames and checking fields, PlayerPrefs and exact lines in Engine.log. Load resets the static
 * state that a build leaves alone. Because Build clears the log, Logged counts lines since the
 * last build only. At time scale 1, frames turn into game time at 50 a second, and timed checks
 * sit on either side of each delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so these run one after another in one class; each sets the time
// scale, progress and level it relies on.
public class JobTests {

	static UIHandler Load (int level = 1, int unlocked = 1, int chek = 2) {
		// Pause, game over and completion tests end with the scale at 0. Game time grows by step
		// times the scale, so without this reset no Invoke would ever come due.
		Time.timeScale = 1f;
		GameConstants.levelNo = level;
		PlayerPrefs.SetInt ("UnlockedLevels", unlocked);
		PlayerPrefs.SetInt ("Chek", chek);
		Application.requestedLevel = null;
		UIHandler hud = GamePlayScene.Build ();
		Engine.Play (1);
		return hud;
	}

	/// <summary>
	/// Only exact matches count, so any change of wording, spacing or volume in a printed line
	/// makes the count 0.
	/// </summary>
	static int Logged (string line) {
		return Engine.log.FindAll (entry => entry == line).Count;
	}

	static Animator HealthBar (UIHandler hud) {
		return hud.lionController.healthBar.GetComponent<Animator> ();
	}

	[Fact]
	public void StartHidesPanelsAndGreysShift () {
		UIHandler hud = Load ();
		// This line is expected exactly once in the log after the first frame.
		Assert.Equal (1, Logged ("1 *****************************"));
		Assert.False (hud.frontCamera.gameObject.activeSelf);
		Assert.False (hud.PausedController.activeSelf || hud.GameoverController.activeSelf || hud.GamecompleteController.activeSelf);
		Assert.False (hud.EatButton.activeSelf);
		// The scene builds the Shift button green, so gray here means something changed it during
		// Start. Color compares field by field.
		Assert.Equal (Color.gray, hud.ShiftButton.GetComponent<Image> ().color);
		Assert.True (GameObject.Find ("Damage").GetComponent<Image> ().color.a <= 0f);
	}

	[Fact]
	public void ShiftFlipsWalkingAndTheButtonColour () {
		UIHandler hud = Load ();
		hud.ShiftButtonClick ();
		Engine.Play (1);
		Assert.True (hud.player.walking);
		Assert.Equal (new Color (0f, 1f, 0f, 1f), hud.ShiftButton.GetComponent<Image> ().color);
		Assert.Equal (1, Logged ("HUD plays sound Button at volume 1"));
		hud.ShiftButtonClick ();
		Engine.Play (1);
		Assert.Equal (Color.gray, hud.ShiftButton.GetComponent<Image> ().color);
	}

	[Fact]
	public void JumpSpendsEnergyAndJumps () {
		UIHandler hud = Load ();
		hud.JumpButtonClick ();
		// The Jump clip is played only from ThirdPersonController.Update, so a frame must pass
		// before its line appears.
		Engine.Play (1);
		Assert.Equal (97f, hud.lionController.LionCurrentEnergy);
		Assert.Equal (1, Logged ("HUD plays sound Jump at volume 0.5"));
		Assert.Equal (1, Logged ("Lion plays clip Jump"));
	}

	[Fact]
	public void AttackSpendsEnergyAndAttacks () {
		UIHandler hud = Load ();
		hud.AttackButtonClick ();
		Assert.Equal (97f, hud.lionController.LionCurrentEnergy);
		Assert.Equal (1, Logged ("Lion plays clip Attack"));
	}

	[Fact]
	public void JumpAndAttackAreRefusedWhenEnergyIsLow () {
		UIHandler hud = Load ();
		// 2 is below the 3 that CanJump and CanAttack require, so both clicks are refused and no
		// energy is spent.
		hud.lionController.LionCurrentEnergy = 2f;
		hud.JumpButtonClick ();
		hud.AttackButtonClick ();
		Engine.Play (1);
		Assert.Equal (2f, hud.lionController.LionCurrentEnergy);
		Assert.Equal (1, Logged ("Can;t Jump Energy Low.. . . . ."));
		Assert.Equal (1, Logged ("Can't Attack Energy Low .. . . ."));
		Assert.Equal (0, Logged ("Lion plays clip Jump") + Logged ("Lion plays clip Attack"));
	}

	[Fact]
	public void EatingFillsTheBarThenHealsToAtMost100 () {
		UIHandler hud = Load ();
		hud.EatButtonClick ();
		Assert.Equal (1, Logged ("Lion plays clip Eat"));
		hud.lionController.LionCurrentHealth = 90f;
		hud.EatButtonPress ();
		Assert.True (hud.EatButton.activeSelf);
		// Health is unchanged after 100 frames (2 s). By 120 frames (2.4 s) it has risen from 90,
		// but only to the cap of 100.
		Engine.Play (100);
		Assert.Equal (90f, hud.lionController.LionCurrentHealth);
		Engine.Play (20);
		Assert.Equal (100f, hud.lionController.LionCurrentHealth);
		Assert.True (HealthBar (hud).GetBool ("HelthBarAlarm"));
		Assert.False (hud.EatButton.activeSelf);
		float filled = hud.lionController.EatingBar.transform.localScale.x;
		Engine.Play (10);
		Assert.Equal (filled, hud.lionController.EatingBar.transform.localScale.x);
	}

	[Fact]
	public void EatingHaltsOnReleaseAndASecondPressStartsNoSecondFill () {
		UIHandler hud = Load ();
		hud.lionController.LionCurrentHealth = 50f;
		hud.EatButtonPress ();
		Engine.Play (30);
		hud.EatButtonPress ();
		Engine.Play (20);
		float filled = hud.lionController.EatingBar.transform.localScale.x;
		// After 50 frames (1 s) the bar is between 0.4 and 0.5 of full, as one fill alone would
		// be, so the second press started no second fill.
		Assert.InRange (filled, 0.4f, 0.5f);
		hud.EatButtonPressedUI (false);
		Engine.Play (100);
		Assert.Equal (50f, hud.lionController.LionCurrentHealth);
		Assert.True (hud.EatButton.activeSelf);
		hud.EatButtonPress ();
		Engine.Play (20);
		// A new press after a release starts from an empty bar: 20 frames reach only 0.1 to 0.2,
		// below where the bar halted.
		Assert.InRange (hud.lionController.EatingBar.transform.localScale.x, 0.1f, 0.2f);
	}

	[Fact]
	public void DamageAlarmsTheHealthBarAndFadesTheOverlay () {
		UIHandler hud = Load ();
		hud.DoDamage ();
		Assert.Equal (1, Logged ("HUD plays sound Hit at volume 0.1"));
		Image damage = GameObject.Find ("Damage").GetComponent<Image> ();
		Assert.Equal (1f, damage.color.a);
		Engine.Play (1);
		// Alpha falls 0.02 in one 0.02 s frame, so the overlay fades at 1 per second. The 3 is the
		// number of decimal places compared.
		Assert.Equal (0.98f, damage.color.a, 3);
		Engine.Play (95);
		Assert.True (HealthBar (hud).GetBool ("HelthBarAlarm"));
		Assert.False (HealthBar (hud).GetBool ("Idle"));
		// The alarm still holds at 96 frames (1.92 s) and is off by 106 frames (2.12 s).
		Engine.Play (10);
		Assert.False (HealthBar (hud).GetBool ("HelthBarAlarm"));
		Assert.True (HealthBar (hud).GetBool ("Idle"));
	}

	[Fact]
	public void RoarPlaysOnceWithin17Seconds () {
		UIHandler hud = Load ();
		hud.RoarButtonOnClick ();
		hud.RoarButtonOnClick ();
		// A click is still refused 80 frames (1.6 s) after the first roar, but one 90 frames (1.8
		// s) later plays again, with its sound.
		Engine.Play (80);
		hud.RoarButtonOnClick ();
		Assert.Equal (1, Logged ("Lion plays clip Roar"));
		Engine.Play (10);
		hud.RoarButtonOnClick ();
		Assert.Equal (2, Logged ("Lion plays clip Roar"));
		Assert.Equal (2, Logged ("HUD plays sound Roar at volume 1"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt () {
		UIHandler hud = Load ();
		hud.PauseButtonClick ();
		Assert.Equal (1, Logged ("Ad: interstitial"));
		Assert.Equal (0f, Time.timeScale);
		Assert.True (hud.PausedController.activeSelf);
		hud.ResumeButtonClick ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (hud.PausedController.activeSelf);
	}

	[Fact]
	public void GamecompleteUnlocksTheNextLevelAfter3Seconds () {
		UIHandler hud = Load ();
		hud.Gamecomplete ();
		Engine.Play (140);
		Assert.False (hud.GamecompleteController.activeSelf);
		// The panel is hidden at 140 frames (2.8 s) and shown by 160 frames (3.2 s).
		Engine.Play (20);
		Assert.Equal (1, Logged ("Ad: game complete"));
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevels"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Chek"));
		Assert.True (hud.GamecompleteController.activeSelf);
	}

	[Fact]
	public void GamecompleteUnlocksOnlyFromTheLastLevelAndNotWhilePaused () {
		UIHandler hud = Load (1, 2, 3);
		hud.Gamecomplete ();
		Engine.Play (160);
		Assert.True (hud.GamecompleteController.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("Chek"));

		hud = Load ();
		hud.Gamecomplete ();
		hud.PauseButtonClick ();
		// Pausing sets the scale to 0, so game time stands still and the delayed completion never
		// comes due, however many frames play.
		Engine.Play (300);
		Assert.False (hud.GamecompleteController.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("Chek"));
	}

	[Fact]
	public void NextMovesOnOnceAndOnlyAfterACompletion () {
		UIHandler hud = Load ();
		hud.NextButtonClick ();
		Assert.Null (Application.requestedLevel);
		hud.Gamecomplete ();
		Engine.Play (160);
		hud.NextButtonClick ();
		Assert.Equal (2, GameConstants.levelNo);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("GamePlayScene", Application.requestedLevel);
		Assert.False (hud.GamecompleteController.activeSelf);
		hud.NextButtonClick ();
		Assert.Equal (2, GameConstants.levelNo);
		Assert.Equal (1, Logged ("LoadLevel GamePlayScene"));
	}

	[Fact]
	public void GameOverStopsTimeAfter2Seconds () {
		UIHandler hud = Load ();
		hud.GameOver ();
		Assert.Equal (1, Logged ("HUD plays sound Death at volume 0.3"));
		Engine.Play (105);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (1, Logged ("Ad: game fail"));
		Assert.True (hud.GameoverController.activeSelf);
	}

	[Fact]
	public void RetryReloadsTheLevel () {
		UIHandler hud = Load ();
		hud.GameOver ();
		Engine.Play (105);
		hud.RetryButtonClick ();
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("GamePlayScene", Application.requestedLevel);
		Assert.False (hud.GameoverController.activeSelf);
	}

	[Fact]
	public void HomeGoesToTheSelection () {
		UIHandler hud = Load ();
		hud.PauseButtonClick ();
		hud.HomeButtonClick ();
		Assert.Equal (1, Logged ("Ad: back to main menu"));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("SelectionSeen", Application.requestedLevel);
		Assert.False (hud.PausedController.activeSelf);
	}

	[Fact]
	public void SwitchCameraTogglesTheFrontCamera () {
		UIHandler hud = Load ();
		hud.SwitchCamera ();
		Assert.True (hud.frontCamera.gameObject.activeSelf);
		hud.SwitchCamera ();
		Assert.False (hud.frontCamera.gameObject.activeSelf);
	}

	[Fact]
	public void CubFleesToAnotherPointThenRests () {
		// The cub's choices go through the stub's unseeded System.Random, so ten runs cover
		// several random draws.
		for (int i = 0; i < 10; i++) {
			UIHandler hud = Load ();
			childOfPanther cub = hud.AnimalController.GetComponent<childOfPanther> ();
			hud.AnimalController.isInViewRange = true;
			// Run is logged before any frame is played with the player in view, so it was played
			// during Load's first frame.
			Assert.Equal (1, Logged ("Cub plays clip Run"));
			Assert.Equal (2.5f, cub.GetComponent<NavMeshAgent> ().speed);
			// 350 frames (7 s) give the cub time to clear isInViewRange. 250 more, up to 12 s, let
			// it come to rest away from the second point.
			Engine.Play (350);
			Assert.False (hud.AnimalController.isInViewRange);
			Engine.Play (250);
			Assert.True (Vector3.Distance (cub.transform.position, cub.randomPoint [1].position) > 1f);
			Assert.Equal (1, Logged ("Cub plays clip Idle"));
			Assert.True (Logged ("Cub plays clip Sit") + Logged ("Cub plays clip Sniff") > 0);
		}
	}
}
