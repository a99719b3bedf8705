using UnityEngine;

// An animal of the scene; isInViewRange tells whether the player has it in view.
public class Animals : MonoBehaviour {

	public bool isInViewRange;
}
