using UnityEngine;

public class VisibleParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Draws these particles on the Foreground sorting layer instead of the default one.
		GetComponent<ParticleSystem> ().GetComponent<Renderer>().sortingLayerName = "Foreground";	
	}
}
