/*
 * Runs the same death sequence as the trigger hazards, but on physical collision: splat sound,
 * death object shown, player passed to PlayerDeath.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Deathbox : MonoBehaviour {
	public GameObject GameManager;
	
	void OnCollisionEnter2D (Collision2D collider){
		if (collider.gameObject.tag == "Player") {
			MasterAudio.PlaySound ("Splat");
			collider.transform.GetComponent<DeathObjectReference> ().ActivateDeathObject ();
			GameManager.GetComponent<PlayerDeath> ().KillPlayer (collider.gameObject);
		}
    }
}
