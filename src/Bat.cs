/*
 * Faces the tk2d sprite toward horizontal movement: each frame compares x with the previous
 * frame's x and flips the x scale, and an unchanged x keeps the last facing.
 */
using UnityEngine;

public class Bat : MonoBehaviour {

	Vector3 PrevBatPos;
	Vector3 CurrBatPos;

	void Start(){
		PrevBatPos = this.gameObject.transform.position;
	}
	// Update is called once per frame
	void Update () {
		CurrBatPos = this.gameObject.transform.position;

		if (CurrBatPos.x > PrevBatPos.x) {
			GetComponent<tk2dSprite> ().scale = new Vector3 (1, 1, 1);
		}else if (CurrBatPos.x < PrevBatPos.x){
			GetComponent<tk2dSprite> ().scale = new Vector3 (-1, 1, 1);
		}
		PrevBatPos = CurrBatPos;
	}
}
