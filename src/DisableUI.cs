using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableUI : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine (DisableCanvas ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator DisableCanvas(){
		// Hides this object three seconds after it starts.
		yield return new WaitForSeconds (3f);
		gameObject.SetActive (false);
	}
}
