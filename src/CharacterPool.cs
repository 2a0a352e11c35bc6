/*
 * Keeps one instance alive across scene loads; any later copy destroys its own game object in
 * Awake.
 */
using UnityEngine;

public class CharacterPool : MonoBehaviour {
	public static CharacterPool instance = null;
    public GameObject[] characterPool;

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else if (instance != null && instance != this) {
			Destroy (this.gameObject);
		}
	}
}
