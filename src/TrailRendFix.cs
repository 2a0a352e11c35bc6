using UnityEngine;
using System.Collections;

public class TrailRendFix : MonoBehaviour {

	public TrailRenderer trail;
	private float timeLeft;
	private bool fading;
	// Use this for initialization
	void Start () {
		trail.sortingLayerName = "Default";
		trail.sortingOrder = 3;
	}
	
	// Update is called once per frame
	void Update () {
		// The parent must carry a Character component.
		if(gameObject.transform.parent.GetComponent<PlatformerPro.Character>().IsGrounded())
			DisableTrailSlow();
		else
			EnableTrail();
	}

	public void EnableTrail() {
		fading = false;
		if (trail != null)
		{
			trail.enabled = true;
			trail.time = 0.4f;
		}
	}
	public void DisableTrailSlow()
	{
		// One fade at a time; EnableTrail ends it.
		if (!fading) {
			fading = true;
			StartCoroutine(SlowTrailDisable());
		}
	}

	IEnumerator SlowTrailDisable()
	{
		// The step is fixed from the starting length, so the fade takes 500 frames. A 0.4 trail
		// drops by 0.0008 each frame.
		float rate = trail.time / 500;
		while (fading && trail.time > 0) {
			trail.time -= rate;
			yield return 0;
		}
	}
}
