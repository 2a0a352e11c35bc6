using System.Collections;
using UnityEngine;

public class PlayerDeath : MonoBehaviour {
	public int xScale = 1;
	public bool resetTimer = true;

	/// <summary>
	/// player is the object tagged "Player"; its parent is the character root.
	/// </summary>
	public void KillPlayer(GameObject player){
		player.GetComponent<PlatformerPro.CharacterReference> ().Character.enabled = false;
		StartCoroutine (RespawnPlayer (player));
	}

	IEnumerator RespawnPlayer(GameObject player){
		yield return new WaitForSeconds (1);
		Transform root = player.transform.parent;
		root.position = GameObject.FindGameObjectWithTag ("Respawn").transform.position;
		PlatformerPro.Character character = player.GetComponent<PlatformerPro.CharacterReference> ().Character;
		character.Respawn (xScale, false);
		character.enabled = true;
		// Lava hides the sprite, so it is shown again here.
		root.GetComponentInChildren<SpriteRenderer> ().enabled = true;
		player.GetComponent<DeathObjectReference> ().ResetDeathObject ();
		if (resetTimer) {
			GetComponent<Timer> ().ResetTimer ();
		}
		// Each life is recorded by a new dummy.
		GetComponent<EnableNewDummy> ().EnableDummy ();
	}
}
