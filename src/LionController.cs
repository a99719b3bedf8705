using UnityEngine;

// The lion's health and energy, and the bars that show them. A jump or an attack costs 3 energy.
public class LionController : MonoBehaviour {

	public GameObject healthBar;
	public GameObject EatingBar;

	public float LionCurrentHealth = 100f;
	public float LionCurrentEnergy = 100f;

	public bool CanJump { get { return LionCurrentEnergy >= 3f; } }
	public bool CanAttack { get { return LionCurrentEnergy >= 3f; } }
}
