using System.Collections.Generic;
using UnityEngine;

public class ReplayPlayer : MonoBehaviour {
	public List<float> posX = new List<float>();
	public List<float> posY = new List<float>();
	public bool stopRecording;
	public bool playBack;
	public bool levelOver;
	private GameObject player;
	private int frame;

	public void SetPlayer(GameObject newPlayer){
		player = newPlayer;
	}

	public void ClearLists(){
		posX.Clear ();
		posY.Clear ();
		frame = 0;
	}

	// Update is called once per frame
	void Update () {
		// Playback moves through the recorded positions one a frame and stays on the last.
		if (playBack) {
			if (frame < posX.Count) {
				transform.position = new Vector3 (posX [frame], posY [frame], transform.position.z);
				frame++;
			}
		} else if (!stopRecording && !levelOver && player.activeSelf) {
			posX.Add (player.transform.position.x);
			posY.Add (player.transform.position.y);
		}
	}
}
