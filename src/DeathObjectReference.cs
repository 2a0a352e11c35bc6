/*
 * Shows the death object on death. Reset zeroes each direct child's local position, then hides the
 * object.
 */
using UnityEngine;

public class DeathObjectReference : MonoBehaviour {
	public GameObject deathObject;

	public void ActivateDeathObject(){
		deathObject.SetActive (true);
	}

	public void ResetDeathObject(){
		foreach (Transform child in deathObject.transform) {
			child.localPosition = new Vector3 (0, 0, 0);
		}
		deathObject.SetActive (false);
	}
}
