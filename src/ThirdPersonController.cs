using UnityEngine;

// The lion's movement: walking or running, jumping, attacking and eating on its Animation.
public class ThirdPersonController : MonoBehaviour {

	public bool walking;
	public bool isJumping;

	void Update () {
		if (isJumping) {
			gameObject.animation.Play ("Jump");
			isJumping = false;
		}
	}

	public void LionAttackStart () {
		gameObject.animation.Play ("Attack");
	}

	public void LionEatStart () {
		gameObject.animation.Play ("Eat");
	}
}
