using UnityEngine;

public static class GameConstants {

	// The level being played; levels count from 1.
	public static int levelNo = 1;

	public static AudioSource CreateAudioSource (AudioClip clip, GameObject obj) {
		AudioSource source = obj.AddComponent<AudioSource> ();
		source.clip = clip;
		return source;
	}
}
