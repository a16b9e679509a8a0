using UnityEngine;

/// <summary>
/// Plays the game's sounds.
/// </summary>
public class AudioController : MonoBehaviour {

	public static AudioController instance;
	public AudioSource coinSound;

	void Awake () {
		instance = this;
	}

	public void coin () {
		coinSound.Play ();
	}
}
