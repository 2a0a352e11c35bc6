using UnityEngine;

public class EndTimer : MonoBehaviour {
	public GameObject gameManager;
	// Use this for initialization
	void Start () {
		// Toggles the timer state on start; ChangeActiveState is a toggle, so call order with
		// EndDoor matters.
		gameManager.GetComponent<Timer> ().ChangeActiveState ();
	}
	
}
