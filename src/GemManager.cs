using UnityEngine;

public class GemManager : MonoBehaviour {
	public int currGems;
	public int maxGems = 10;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void AddToGems(){
		currGems++;
		// Count is capped at maxGems, so AllGemsAcquired needs exactly maxGems pickups.
		if (currGems > maxGems) {
			currGems = maxGems;
		}
	}

	public bool AllGemsAcquired(){
		if (currGems == maxGems) {
			return true;
		}
		return false;
	}
}
