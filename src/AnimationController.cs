using UnityEngine;

// Plays the lion's clips that the HUD asks for.
public class AnimationController : MonoBehaviour {

	public void OnRoar () {
		gameObject.animation.Play ("Roar");
	}
}
