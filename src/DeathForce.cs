using UnityEngine;

public class DeathForce : MonoBehaviour {
	private float xForce;
	private float yForce;
	// Use this for initialization
	void OnEnable () {
		// Runs on every enable, so each reactivation of the death object throws pieces again in a
		// random upward direction.
		xForce = Random.Range (-500f, 500f);
		yForce = Random.Range (300f, 700f);
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (xForce, yForce));
	}

	// Update is called once per frame
	void Update () {
		
	}
}
