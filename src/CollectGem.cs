/*
 * A gem pickup. Any trigger contact disables its collider and knocks it up and to the left, but
 * only a Player contact plays the sound and counts the gem. Reset restores the start position and
 * the collider.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class CollectGem : MonoBehaviour {
	public GameObject gameManager;
	private Vector3 gemPos;
	// Use this for initialization
	void Start () {
		gemPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D collider){
		GetComponent<PolygonCollider2D> ().enabled = false;
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-400, 400));
		if (collider.gameObject.tag == "Player") {
			MasterAudio.PlaySound ("Magic Points");
			gameManager.GetComponent<GemManager> ().AddToGems ();
		}
	}

	public void Reset (){
		transform.position = gemPos;
		GetComponent<PolygonCollider2D> ().enabled = true;
	}
}
