using UnityEngine;

public class GroundParticleReference : MonoBehaviour {
	public GameObject[] groundParticles;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayGroundEffect(){
		for (int i = 0; i < groundParticles.Length; i++) {
			// Reuses the first inactive particle object; if all are active nothing plays.
			if (!groundParticles [i].activeInHierarchy) {
				groundParticles [i].SetActive (true);
				break;
			}
		}
	}
}
