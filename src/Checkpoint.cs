/*
 * When the player touches this checkpoint, moves the Respawn-tagged object here, copies this
 * checkpoint's xScale into PlayerDeath and clears PlayerDeath.resetTimer.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	public GameObject gameManager;
	private GameObject RespawnObject;
	public int xScale = 1;
	// Use this for initialization
	void Start () {
		RespawnObject = GameObject.FindGameObjectWithTag ("Respawn");
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			RespawnObject.transform.position = gameObject.transform.position;
			gameManager.GetComponent<PlayerDeath> ().xScale = xScale;
			gameManager.GetComponent<PlayerDeath> ().resetTimer = false;
		}
	}
}
