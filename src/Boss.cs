/*
 * On trigger contact with a Player-tagged collider, plays a splat sound, activates that player's
 * death object and passes the player to PlayerDeath.KillPlayer.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Boss : MonoBehaviour {

	public GameObject GameManager;
	void OnTriggerEnter2D (Collider2D collider){
		if (collider.gameObject.tag == "Player") {
			MasterAudio.PlaySound ("Splat");
			collider.transform.GetComponent<DeathObjectReference> ().ActivateDeathObject ();
			GameManager.GetComponent<PlayerDeath> ().KillPlayer (collider.gameObject);
		}
	}
}
