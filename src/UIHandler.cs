/*
 * Runs the in-game HUD for the lion. Start creates an audio source for each assigned clip, then
 * hides the front camera, the three panels, the eat button and the damage overlay. Each frame,
 * Update greys the shift button unless the player is walking, fades the damage overlay, and
 * finishes a meal once the eating bar passes full width. Button handlers change player and lion
 * state, spend energy and play sounds, and Invoke timers add delays. Pause, game over and game
 * complete set Time.timeScale to 0, and the menu buttons set it back to 1 before loading a scene.
 * Level progress is kept in the PlayerPrefs keys "UnlockedLevels" and "Chek" together with
 * GameConstants.levelNo.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour {

	public ThirdPersonController player;
	public LionController lionController;

	public bool EatButtonPressed;

	public GameObject EatButton;

	public GameObject ShiftButton;

	public Animals AnimalController;

	/// <summary>
	/// The shift button's own color, saved in Start before it is greyed, so Update can restore it
	/// while walking.
	/// </summary>
	Color ButtonColor;

	/// <summary>
	/// Overlay found by the name "Damage". DoDamage sets its alpha to 1 and Update lowers it by
	/// 0.02 each frame.
	/// </summary>
	GameObject damage;

	public Camera mainCamera;

	public Camera frontCamera;


	private AudioSource ButtonAudioSource;
	public AudioClip ButtonAudioClip;

	private AudioSource lionDeathAudioSource;
	public AudioClip lionDeathAudioClip;

	private AudioSource lionJumpAudioSource;
	public AudioClip lionJumpAudioClip;

	public AudioClip TigerRoarAudioClip;
	private AudioSource TigerRoarAudioSource;

	private AudioSource lionHitAudioSource;
	public AudioClip lionHitAudioClip;

	public GameObject PausedController;
	public GameObject GameoverController;
	public GameObject GamecompleteController;
	public AnimationController	animationcontrolerScript ;



	/// <summary>
	/// Set only by GamecompleteDone and cleared by the first NextButtonClick, so each completion
	/// advances the level at most once.
	/// </summary>
	bool NextButtonCheck;

	/// <summary>
	/// Stays false for 1.7 seconds after a roar, until AgainSet runs, so a roar cannot be restarted
	/// while it plays.
	/// </summary>
	bool RoarChek = true;

	// Use this for initialization
	void Start () {


	 
		Debug.Log (GameConstants.levelNo + " *****************************" );

		if (ButtonAudioClip)
		{
			// A source exists only when its clip is assigned. The later Play calls do no null
			// check, so each clip they use must be set.
			ButtonAudioSource = GameConstants.CreateAudioSource (ButtonAudioClip, gameObject);
		}

		if (lionDeathAudioClip) {
			lionDeathAudioSource = GameConstants.CreateAudioSource (lionDeathAudioClip, gameObject);
			lionDeathAudioSource.volume = 0.3f;
		}

		if (lionJumpAudioClip) {
			lionJumpAudioSource = GameConstants.CreateAudioSource (lionJumpAudioClip, gameObject);
			lionJumpAudioSource.volume = 0.5f;
		}

		if (TigerRoarAudioClip) {
			TigerRoarAudioSource = GameConstants.CreateAudioSource (TigerRoarAudioClip, gameObject);
			TigerRoarAudioSource.volume = 1f;
			// With minDistance 3000, the roar plays at full volume anywhere within 3000 units of
			// this object.
			TigerRoarAudioSource.maxDistance = 5000f;
			TigerRoarAudioSource.minDistance = 3000f;
		}

		if (lionHitAudioClip) {
			lionHitAudioSource = GameConstants.CreateAudioSource (lionHitAudioClip, gameObject);
		}

		frontCamera.gameObject.SetActive (false);
		PausedController.SetActive (false);
		GameoverController.SetActive (false);
		GamecompleteController.SetActive (false);

		// The color is read before the gray is applied, otherwise the gray would be saved as the
		// normal color.
		ButtonColor = ShiftButton.GetComponent<Image> ().color;
		ShiftButton.GetComponent<Image> ().color = Color.gray;

		damage = GameObject.Find ("Damage"); 
		damage.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);

		EatButton.SetActive (false);
	}

	/// <summary>
	/// Plays the hit sound and puts the health bar animator into alarm for 2 seconds. It also shows
	/// the overlay at full alpha, which Update fades to zero in 50 frames (1 / 0.02).
	/// </summary>
	public void DoDamage()
	{
		
		lionHitAudioSource.volume = 0.1f;
		lionHitAudioSource.Play ();
		lionController.healthBar.GetComponent<Animator> ().SetBool ("Idle", false);
		lionController.healthBar.GetComponent<Animator> ().SetBool ("HelthBarAlarm", true);
		Invoke ("returnAnimation", 2.0f);

		damage.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Puts the health bar animator back to idle. Both DoDamage and a finished meal schedule it.
	/// </summary>
	void returnAnimation()
	{
		lionController.healthBar.GetComponent<Animator> ().SetBool ("Idle", true);
		lionController.healthBar.GetComponent<Animator> ().SetBool ("HelthBarAlarm", false);
	}

	// Update is called once per frame
	void Update () {
	

		if (!player.walking) {
			ShiftButton.GetComponent<Image> ().color = Color.gray;
		} else
			ShiftButton.GetComponent<Image> ().color = ButtonColor;

		if (damage) {
			damage.GetComponent<Image> ().color = new Color (1f, 1f, 1f, damage.GetComponent<Image> ().color.a - 0.02f);
		}



		if (EatButtonPressed) {

			// EatingBarFilling adds 0.01 to scale.x every 0.02 s starting from 0. The bar passes 1
			// after about 101 ticks, so a meal takes about 2 seconds.
			if (lionController.EatingBar.transform.localScale.x > 1f) {
				EatButtonPressed = false;
				CancelInvoke ("EatingBarFilling");
				Debug.Log ("Eating .....Done");



					// A meal heals 20, then the result is clamped to 100. For example, 90 becomes
					// 110 and is cut back to 100.
					if (lionController.LionCurrentHealth <= 100) {
						lionController.LionCurrentHealth += 20f;

						lionController.healthBar.GetComponent<Animator> ().SetBool ("Idle", false);
						lionController.healthBar.GetComponent<Animator> ().SetBool ("HelthBarAlarm", true);
						Invoke ("returnAnimation", 2.0f);



						if (lionController.LionCurrentHealth > 100) {
							lionController.LionCurrentHealth = 100;
						}
					}
					EatButton.SetActive (false);

			}
			else
			Debug.Log ("Eating .....");
		}
		
	}

	/// <summary>
	/// Driven by the InvokeRepeating call in EatButtonPress and stopped by CancelInvoke once the
	/// bar is full.
	/// </summary>
	void EatingBarFilling()
	{
		lionController.EatingBar.transform.localScale = new Vector3 (lionController.EatingBar.transform.localScale.x + 0.01f, 1, 1);

	}

	public void EatButtonPress()
	{
		
		// A meal starts only when none is running. The bar is reset to zero width before the fill
		// begins.
		if (EatButtonPressed == false) {
			EatButtonPressed = true;
			EatButton.SetActive (true);
			lionController.EatingBar.transform.localScale = new Vector3 (0, 1, 1);
			// A fill left running by a release (EatButtonPressedUI(false)) is stopped first.
			CancelInvoke ("EatingBarFilling");
			InvokeRepeating ("EatingBarFilling", 0.1f, 0.02f);
		}
	}

	/// <summary>
	/// Sets only the flag. Passing true neither resets the bar nor starts a fill, since only
	/// EatButtonPress does that.
	/// </summary>
	public void EatButtonPressedUI(bool value)
	{
		EatButtonPressed = value;
		if (EatButtonPressed)
			Debug.Log ("Button Pressing ..." + value);
		else
			Debug.Log ("Button Pressing ..." + value);
	}

	public void ShiftButtonClick()
	{
		ButtonAudioSource.Play ();
		// Update shows the new walking state on the shift button's color in the next frame.
		player.walking = !player.walking;
		Debug.Log ("Shift button ...");
	}

	public void JumpButtonClick()
	{
		// Both jump and attack cost 3 energy, and the cost is paid only when the lion controller
		// allows the action.
		if (lionController.CanJump) {
			lionController.LionCurrentEnergy -= 3f;
			ButtonAudioSource.Play ();
			player.isJumping = true;
			lionJumpAudioSource.Play ();
			Debug.Log ("Jump button ...");
		} else {
			Debug.Log ("Can;t Jump Energy Low.. . . . .");
		}

	}

	public void AttackButtonClick()
	{
		if (lionController.CanAttack) {
			player.LionAttackStart ();
			lionController.LionCurrentEnergy -= 3f;
			Debug.Log ("Attack button ...");
		} else {
			Debug.Log ("Can't Attack Energy Low .. . . .");
		}

	}

	public void EatButtonClick()
	{
		ButtonAudioSource.Play ();
		player.LionEatStart ();
		Debug.Log ("Eat button ...");
	}

	public void PauseButtonClick()
	{
		AdMediator.showInterstitial ();
		ButtonAudioSource.Play ();
		// A timeScale of 0 also freezes scaled-time Invoke timers until Resume, Retry, Next or
		// Home sets it back to 1.
		Time.timeScale = 0f;
		PausedController.SetActive (true);
	}

	public void RoarButtonOnClick()
	{
		if (RoarChek) {
			RoarChek = false;
			TigerRoarAudioSource.Play ();
			animationcontrolerScript.OnRoar ();
			Invoke ("AgainSet" , 1.7f);
		}
	}

	void AgainSet()
	{
		RoarChek = true;
	}

	public void Gamecomplete()
	{
		// The 3 second delay runs on scaled time, so a pause started before it fires delays it
		// further.
		Invoke ("GamecompleteDone", 3.0f);
	}

	void GamecompleteDone()
	{
		AdInitializer.ShowGameCompleteScreenAdd();
		Time.timeScale = 0f;
		int UnlockedLevelsInst = PlayerPrefs.GetInt ("UnlockedLevels");
		int ChekInst = PlayerPrefs.GetInt ("Chek");
		// Progress is saved only when this level is the newest one, and only while UnlockedLevels
		// is at most 5 and Chek at most 6. For example, levelNo 2, Chek 3 and Unlocked 3 become
		// Chek 4 and Unlocked 4.
		if (GameConstants.levelNo+1 == ChekInst && UnlockedLevelsInst <= 5 && ChekInst <= 6) {
			PlayerPrefs.SetInt ("Chek", PlayerPrefs.GetInt ("Chek") + 1);
			PlayerPrefs.SetInt ("UnlockedLevels", PlayerPrefs.GetInt ("UnlockedLevels") + 1);
		}
		// Logs the value read before any increment.
		Debug.Log (UnlockedLevelsInst);
		NextButtonCheck = true;
		GamecompleteController.SetActive (true);
	}


	public void GameOver(){
		lionDeathAudioSource.Play ();
		// The panel appears 2 seconds later, which leaves time for the death sound.
		Invoke ("GameOverDone",2.0f);
		Debug.Log ("GameOverDone ...");
	}

	void GameOverDone()
	{
		Time.timeScale = 0f;
		AdInitializer.ShowGameFaillScreenAdd();
		GameoverController.SetActive (true);
	}

	public void HomeButtonClick()
	{
		AdInitializer.ShowBackToMainMenuScreenAdd();
		ButtonAudioSource.Play ();

		// Time.timeScale is static and carries into the loaded scene, so it is reset first.
		Time.timeScale = 1f;
		Application.LoadLevel ("SelectionSeen");

		PausedController.SetActive (false);
		GameoverController.SetActive (false);
		GamecompleteController.SetActive (false);
	}

	public void ResumeButtonClick()
	{
	 
		ButtonAudioSource.Play ();
		Time.timeScale = 1f;

		PausedController.SetActive (false);
		GameoverController.SetActive (false);
		GamecompleteController.SetActive (false);
		Debug.Log ("ResumeButtonClick ...");
	}

	public void RetryButtonClick()
	{
		ButtonAudioSource.Play ();
		Time.timeScale = 1f;
		Application.LoadLevel ("GamePlayScene");

		PausedController.SetActive (false);
		GameoverController.SetActive (false);
		GamecompleteController.SetActive (false);
		Debug.Log ("RetryButtonClick ...");
	}

	/// <summary>
	/// LevelNoInst equals levelNo when it is read, so an advance happens exactly when levelNo is
	/// below UnlockedLevels. For example, level 1 with 4 unlocked goes to 2, and level 4 with 4
	/// unlocked reloads level 4. If exactly one of Unlocked == 6 or Chek == 7 holds, the scene
	/// reloads without advancing.
	/// </summary>
	public void NextButtonClick()
	{
		if (NextButtonCheck) {
			NextButtonCheck = false;
			ButtonAudioSource.Play ();

			int LevelNoInst = GameConstants.levelNo;
			int UnlockedLevelsInst = PlayerPrefs.GetInt ("UnlockedLevels");
			int ChekInst = PlayerPrefs.GetInt ("Chek");


			if (UnlockedLevelsInst != 6 && ChekInst != 7) {
				if (GameConstants.levelNo + 1 == UnlockedLevelsInst) {
					GameConstants.levelNo++;
				} else if (GameConstants.levelNo <= LevelNoInst) {
					if (LevelNoInst < UnlockedLevelsInst) {
						GameConstants.levelNo++;
					}
				}
				Time.timeScale = 1f;
				Application.LoadLevel ("GamePlayScene");
			} else {
				if (UnlockedLevelsInst == 6 && ChekInst == 7) {
					if (GameConstants.levelNo + 1 == UnlockedLevelsInst) {
						GameConstants.levelNo++;
					} else if (GameConstants.levelNo <= LevelNoInst) {
						if (LevelNoInst < UnlockedLevelsInst) {
							GameConstants.levelNo++;
						}
					}
					Time.timeScale = 1f;
					Application.LoadLevel ("GamePlayScene");
				} else {
					Application.LoadLevel ("GamePlayScene");
				}
				Time.timeScale = 1f;
			}
			PausedController.SetActive (false);
			GameoverController.SetActive (false);
			GamecompleteController.SetActive (false);
			Debug.Log ("NextButtonClick ...");
		}
	}

	public void SwitchCamera()
	{
		ButtonAudioSource.Play ();
		// Only the front camera is toggled; the main camera is left as it is.
		if (frontCamera.gameObject.activeSelf) {
			frontCamera.gameObject.SetActive (false);

		} else {
			frontCamera.gameObject.SetActive (true);

		}
	}

}
