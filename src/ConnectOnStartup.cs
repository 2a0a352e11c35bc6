/*
 * Plays the camera's enter transition, then waits two seconds before trying a Google Play sign-in,
 * depending on a stored ConnectOnStart flag. Each frame the button image shows sign-out while
 * connected and sign-in otherwise. A failed connection stores false, so later launches stop
 * connecting automatically.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.LuisPedroFonseca.ProCamera2D;

public class ConnectOnStartup : MonoBehaviour {
	public Image google;
	public Sprite signIn;
	public Sprite signOut;
	// Use this for initialization
	void Start () {
		Camera.main.GetComponent<ProCamera2DTransitionsFX> ().TransitionEnter ();
		StartCoroutine (ConnectOnStart ());
	}

	IEnumerator ConnectOnStart(){
		yield return new WaitForSeconds (2);
		// On first launch there is no key, so the flag is set to true and a connection starts.
		// After that, a connection starts only when the flag is true and the game is not already
		// connected.
		if (ObscuredPrefs.HasKey ("ConnectOnStart")) {
			if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED && ObscuredPrefs.GetBool ("ConnectOnStart")) {
				GooglePlayConnection.Instance.Connect ();
				GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			}
		} else {
			ObscuredPrefs.SetBool ("ConnectOnStart", true);
			GooglePlayConnection.Instance.Connect ();
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			google.sprite = signOut;
		} else {
			google.sprite = signIn;
		}
	}

	public void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			Debug.Log("Connected!");
		} else {
			Debug.Log("Connection failed with code: " + result.code.ToString());
			ObscuredPrefs.SetBool ("ConnectOnStart", false);
		}
	}
}
