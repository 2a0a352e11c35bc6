/*
 * Runs when the results screen starts. It records and shows the run time and best time, shows the
 * gem count, stores stars and completion with the level manager, and submits the best time. It
 * then checks world achievements and puts the gems back. Finally it turns the camera to the
 * current dummy and replays the recorded dummies after the hazards reset. Best times are stored in
 * ObscuredPrefs keyed by scene name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.LuisPedroFonseca.ProCamera2D;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LevelComplete : MonoBehaviour {
	public GameObject gameManager;
	public Text currTime;
	public Text bestTime;
	public Text gemText;
	public Transform dummyPool;
	public Transform gemPool;
	public Transform Hazards;
	private List<GameObject> dummyObjects = new List<GameObject>();
	public float timeTillReplay;
	private float currentTime;
	private Transform newCameraTarget;

    void Start () {
        // setTime runs before MadComplete because MadComplete submits the stored best time, which
        // setTime may have just lowered.
        setTime();
		setGems ();
		MadComplete ();
		ResetGems ();
		CheckDummies ();
    }

    private void setTime(){
        currentTime = gameManager.GetComponent<Timer>().time;
		currTime.text = gameManager.GetComponent<Timer>().FormatTime(currentTime);
        string levelName = SceneManager.GetActiveScene().name;
        if (ObscuredPrefs.HasKey(levelName))
        {
			// Lower is better: with 42.5 stored, a run of 40.1 is stored and shown, while a run of
			// 45.0 leaves 42.5 shown.
			if (ObscuredPrefs.GetFloat (levelName) > currentTime) {
				ObscuredPrefs.SetFloat(levelName, currentTime);
				bestTime.text = gameManager.GetComponent<Timer>().FormatBestTime(currentTime);
			} else {
				bestTime.text = gameManager.GetComponent<Timer>().FormatBestTime(ObscuredPrefs.GetFloat(levelName));
			}
        } else{
            ObscuredPrefs.SetFloat(levelName, currentTime);
			bestTime.text = gameManager.GetComponent<Timer>().FormatBestTime(currentTime);
        }
    }

	private void setGems(){
		// Shows the count out of three, e.g. 2/3.
		gemText.text = gameManager.GetComponent<GemManager> ().currGems.ToString() + "/3";
	}

	private void ResetGems (){
		foreach (Transform child in gemPool) {
			// Velocity is cleared before Reset because the pickup force leaves each gem moving.
			child.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			child.gameObject.GetComponent<CollectGem> ().Reset ();
		}
	}

	/// <summary>
	/// Stars follow the gem count cumulatively, e.g. two gems set star_1 and star_2. Zero gems, or
	/// more than three, set none, and stars stored earlier are never cleared here. The level is
	/// marked completed either way.
	/// </summary>
	private void MadComplete(){
		switch (gameManager.GetComponent<GemManager>().currGems) {
		case 1:
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_1", true);
			break;
		case 2:
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_1", true);
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_2", true);
			break;
		case 3:
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_1", true);
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_2", true);
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_3", true);
			break;
		}
		MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		// The stored best time is truncated for the leaderboard, e.g. 40.9 submits 40, and nothing
		// is sent unless Google Play is connected.
		long timeToSubmit = (long)ObscuredPrefs.GetFloat (SceneManager.GetActiveScene ().name);
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayManager.Instance.SubmitScore (MadLevelManager.MadLevel.currentLevelName, timeToSubmit);
		}

		//Achievement Checking
		if (LightWorldCompleted ()) {
			gameManager.GetComponent<AchievementManager> ().LightBoy ();
		}
		if (DarkWorldCompleted ()) {
			gameManager.GetComponent<AchievementManager> ().HellBoy ();
		}
		// Fires when every level in the group holds all three stars. An empty group gives 0 == 0
		// and fires too.
		if (CountAcquiredStars("LightWorld") == CountAvailableStars("LightWorld")) {
			gameManager.GetComponent<AchievementManager> ().StarRush ();
		}
		if (CountAcquiredStars ("DarkWorld") == CountAvailableStars ("DarkWorld")) {
			gameManager.GetComponent<AchievementManager> ().GlitterAndGold ();
		}
	}

	void CheckDummies(){
		newCameraTarget = gameManager.GetComponent<EnableNewDummy> ().getCameraTarget ();
		// Moves the camera over timeTillReplay seconds onto the dummy that EnableNewDummy last
		// made current.
		Camera.main.GetComponent<ProCamera2D>().RemoveAllCameraTargets (timeTillReplay);
		Camera.main.GetComponent<ProCamera2D>().AddCameraTarget (newCameraTarget, 1, 1, timeTillReplay);
		// Every dummy is activated and marked as level over, but only those with recorded x
		// positions are queued for replay.
		foreach (Transform child in dummyPool) {
			child.gameObject.SetActive (true);
			child.gameObject.GetComponent<ReplayPlayer> ().levelOver = true;
			if (child.gameObject.GetComponent<ReplayPlayer> ().posX.Count > 0) {
				dummyObjects.Add (child.gameObject);
			}
		}
		StartCoroutine (StartReplayDummies ());
	}

	public void ResetMovingHazards(){
		foreach (Transform child in Hazards) {
			if (child.gameObject.tag == "DeathBox") {
				child.gameObject.SetActive (false);
				child.gameObject.SetActive (true);
			}
			if (child.gameObject.tag == "WaypointPlatform") {
				child.gameObject.GetComponent<PlatformerPro.WaypointMoverPlatform> ().ResetWaypoint ();
			}
			if (child.gameObject.tag == "MovingPlatform") {
				if (child.gameObject.GetComponent<PlatformerPro.UpAndDownPlatform> () != null) {
					child.gameObject.GetComponent<PlatformerPro.UpAndDownPlatform> ().ResetPlatform ();
				}
				if (child.gameObject.GetComponent<PlatformerPro.BackAndForthPlatform> () != null) {
					child.gameObject.GetComponent<PlatformerPro.BackAndForthPlatform> ().ResetPlatform ();
				}
				// Moving platforms are left with their polygon collider disabled during the
				// replay.
				child.gameObject.GetComponent<PolygonCollider2D> ().enabled = false;
			}
		}
	}

	/// <summary>
	/// Hazards reset one second before playback begins, e.g. with timeTillReplay at 3 they reset at
	/// 2 s and dummies appear at 3 s.
	/// </summary>
	IEnumerator StartReplayDummies(){
		yield return new WaitForSeconds (timeTillReplay - 1f);
		ResetMovingHazards ();
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < dummyObjects.Count; i++) {
			dummyObjects [i].GetComponent<SpriteRenderer> ().enabled = true;
			dummyObjects [i].GetComponent<ReplayPlayer> ().playBack = true;
		}
	}

	/// <summary>
	/// True when every LightWorld level is completed, and also when the group has no levels.
	/// </summary>
	public static bool LightWorldCompleted (){
		string[] levelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, "LightWorld");
		for (int j = 0; j < levelNames.Length; j++)
		{
			if (!MadLevelManager.MadLevelProfile.IsCompleted (levelNames [j])) {
				return false;
			}
		}
		return true;
	}

	public static bool DarkWorldCompleted (){
		string[] levelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, "DarkWorld");
		for (int j = 0; j < levelNames.Length; j++)
		{
			if (!MadLevelManager.MadLevelProfile.IsCompleted (levelNames [j])) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Adds one for each stored star per level, e.g. one level with star_1 and another with star_1
	/// and star_2 give 3.
	/// </summary>
	public static int CountAcquiredStars (string groupName){
		string[] levelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);
		int counter = 0;
		for (int j = 0; j < levelNames.Length; j++)
		{
			if (MadLevelManager.MadLevelProfile.GetLevelBoolean (levelNames [j], "star_1")) {
				counter++;
			}
			if (MadLevelManager.MadLevelProfile.GetLevelBoolean (levelNames [j], "star_2")) {
				counter++;
			}
			if (MadLevelManager.MadLevelProfile.GetLevelBoolean (levelNames [j], "star_3")) {
				counter++;
			}
		}
		return counter;
	}

	public static int CountAvailableStars (string groupName){
		string[] levelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);
		// Counts exactly three stars per level, e.g. 12 levels give 36.
		return levelNames.Length*3;
	}
}
