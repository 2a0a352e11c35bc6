/*
 * Kills the player on contact with lava. It plays an ignition sound, moves the splash effect to
 * where the player entered and plays it, hides the player's sprite, then calls
 * PlayerDeath.KillPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using RavingBots.Water2D;

public class Lava : MonoBehaviour {
	public GameObject GameManager;
	public GameObject SplashObject;
	public bool vertical;
	private bool isDead;
	private float randRot;
	// Use this for initialization
	void Start () {
		randRot = Random.Range(90f, 270f);
	}

	void OnTriggerEnter2D (Collider2D collider){
		if (collider.gameObject.tag == "Player") {
			MasterAudio.PlaySound ("Ignition");
			// A vertical lava surface keeps the splash's x and takes the player's y. A horizontal
			// one takes the player's x and keeps its own height.
			if(vertical){
				SplashObject.transform.position = new Vector3 (SplashObject.transform.position.x, collider.transform.position.y, SplashObject.transform.position.z);
			}else{
				SplashObject.transform.position = new Vector3 (collider.transform.position.x, SplashObject.transform.position.y, SplashObject.transform.position.z);
			}
			SplashObject.GetComponent<Water2DSplashFX> ().PlayNew (1.0f);
			collider.transform.parent.GetComponentInChildren<SpriteRenderer> ().enabled = false;
			GameManager.GetComponent<PlayerDeath> ().KillPlayer (collider.gameObject);
		}
    }

	/// <summary>
	/// While isDead is true, each frame lowers the player by 0.005 units and eases its rotation
	/// toward the randRot angle chosen in Start.
	/// </summary>
	IEnumerator MovePlayerDown (GameObject player){
		while (isDead) {
			player.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y - .005f, player.transform.position.z);
			player.transform.rotation = Quaternion.Slerp (player.transform.rotation, Quaternion.Euler (player.transform.rotation.x, player.transform.rotation.y, randRot), (Time.deltaTime * .15f));
			yield return 0;
		}
	}

	/// <summary>
	/// Kills the player, then clears isDead after two seconds, which ends the MovePlayerDown loop.
	/// </summary>
	IEnumerator StopPlayer (GameObject player){
		GameManager.GetComponent<PlayerDeath> ().KillPlayer (player);
		yield return new WaitForSeconds (2);
		isDead = false;
	}

}
