/*
 * Ends a level when something enters the door. The player's first entry hides the pause and mobile
 * controls, stops the timer, freezes movement and may grant the all-gems achievement. Every entry
 * runs the door sequence: the player goes idle, the door opens, the player's parent is hidden, and
 * the door closes. The first completion by the player then shows the results UI and briefly mutes
 * music under the completion sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;

public class EndDoor : MonoBehaviour {
	[SerializeField]
	private Animator playerSprite;
	public tk2dSpriteAnimator openDoor;
	public tk2dSpriteAnimator closeDoor;
	public GameObject UIObject;
	public GameObject gameManager;
	public GameObject pauseButton;
	public GameObject MobileControls;
	private bool levelEnded;
	private bool doorEntered;

	void OnTriggerEnter2D (Collider2D collider){
		if (collider.gameObject.tag == "Player") {
			MobileControls.SetActive (false);
			// Only the player's first entry stops the timer.
			if (!doorEntered) {
				doorEntered = true;
				pauseButton.SetActive (false);
				gameManager.GetComponent<Timer> ().ChangeActiveState ();
				//disable the movement
				collider.transform.GetComponent<PlatformerPro.CharacterReference> ().Character.enabled = false;
				//Achievement condition - gets all 3 gems
				if (gameManager.GetComponent<GemManager> ().AllGemsAcquired ()) {
					gameManager.GetComponent<AchievementManager> ().ShinyStar ();
				}
			}
		}
		// Runs for any collider, not just the player, so other objects also open and close the
		// door.
		StartCoroutine(EndLevel(collider.gameObject));

	}

	IEnumerator EndLevel (GameObject target){
		if (target.tag == "Player") {
			playerSprite = target.transform.parent.GetComponentInChildren<Animator>();
			playerSprite.CrossFade("IDLE", 0.2f);
		}
		MasterAudio.PlaySound ("sliding door");
		openDoor.Play ();
		yield return new WaitForSeconds (1);
		if (target.tag == "Player") {
			target.transform.parent.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds (.5f);
		MasterAudio.PlaySound ("sliding door");
		closeDoor.Play ();
		yield return new WaitForSeconds (1);
		// levelEnded lets the results UI appear only once. Playlists are muted and unmuted only
		// when BgmMuted is false, so a player who muted music stays muted.
		if (!levelEnded && target.tag == "Player") {
			if (!ObscuredPrefs.GetBool ("BgmMuted")) {
				MasterAudio.MuteAllPlaylists ();
			}
			MasterAudio.PlaySound ("Level Completed");
			UIObject.SetActive (true);
			levelEnded = true;
			yield return new WaitForSeconds (3);
			if (!ObscuredPrefs.GetBool ("BgmMuted")) {
				MasterAudio.UnmuteAllPlaylists ();
			}
		} 
	}
}
