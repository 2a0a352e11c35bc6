/*
 * Cycles through a list of replay dummies. Each call stops recording on every active dummy and
 * starts a fresh recording on the first inactive one, and getCameraTarget returns the dummy chosen
 * last.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnableNewDummy : MonoBehaviour {
	public GameObject player;
    public List<GameObject> dummyObjects = new List<GameObject>();
	public GameObject currDummy;
	private float posX;
	private float posY;

	// Use this for initialization
	void Start () {
		
	}

	public void RespawnPlayer(){

	}

	public void EnableDummy(){
		for (int i = 0; i < dummyObjects.Count; i++) {
			if (dummyObjects [i].activeSelf) {
				dummyObjects [i].GetComponent<ReplayPlayer> ().stopRecording = true;
			}
		}
		for (int i = 0; i < dummyObjects.Count; i++) {
			//pick the first point that is not active
			if (!dummyObjects [i].activeSelf) {
				dummyObjects [i].SetActive (true);
				dummyObjects [i].GetComponent<ReplayPlayer> ().ClearLists ();
				dummyObjects[i].GetComponent<ReplayPlayer>().stopRecording = false;
				currDummy = dummyObjects [i];
				break;
			} else if (i == dummyObjects.Count - 1) {
				for (int j = 0; j < dummyObjects.Count; j++) {
					dummyObjects [j].SetActive (false);
					if (j == 0) {
						dummyObjects [j].SetActive (true);
						dummyObjects [j].GetComponent<ReplayPlayer> ().ClearLists ();
						dummyObjects [j].GetComponent<ReplayPlayer> ().stopRecording = false;
						currDummy = dummyObjects [j];
					}
				}
			}
		}
	}

	public Transform getCameraTarget(){
		return currDummy.transform;
	}
}
