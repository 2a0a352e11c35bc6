using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.LuisPedroFonseca.ProCamera2D;
using DarkTonic.MasterAudio;
using GooglePlayGames;
using MadLevelManager;
using PlatformerPro;
using Xunit;

public class LevelTests : Play {
	[Fact]
	public void LevelStartSpawnsTheCharacterOneSecondIn (){
		SceneManager.LoadScene ("Menu");
		Engine.Run (2.5f);
		MadLevel.LoadLevelByName ("Level 1");
		// Set after the level is loaded but before any time passes, so that the facing is already
		// in place when the character spawns; facingDirection is later expected to be -1.
		Manager<TransitionStart> ().xScale = -1;
		// Half a second in, the player object exists but is still inactive. The next second
		// activates it, about one second after the level began.
		Engine.Run (0.5f);
		GameObject player = Scenes.Player;
		Assert.Equal ("Super Boy(Clone)", player.name);
		Assert.False (player.activeSelf);
		Assert.Equal (0.3f, MasterAudio.PlaylistMasterVolume);
		Assert.Contains (player.transform, Camera.main.GetComponent<ProCamera2D> ().targets);
		Engine.Run (1);
		Assert.True (player.activeSelf);
		Assert.Equal (-1, player.GetComponent<Character> ().facingDirection);
		Assert.True (player.GetComponentInChildren<SpriteRenderer> ().enabled);
		Assert.True (Manager<Timer> ().levelActive);
		Assert.NotEmpty (Manager<EnableNewDummy> ().dummyObjects[0].GetComponent<ReplayPlayer> ().posX);
		// Splitting on the marker gives one more piece than it has occurrences, so one is
		// subtracted. For example, "a Enter transition b Enter transition c" splits into 3 pieces,
		// which counts as 2 transitions.
		Assert.Equal (2, log.ToString ().Split ("Enter transition").Length - 1);
	}

	[Fact]
	public void OtherCharacterAndOnlyTheFirstCharacterPoolSurvive (){
		CharacterPool copy = null;
		// The Pool scene builds a second CharacterPool and keeps it in copy, so the test can see
		// what became of the duplicate.
		Engine.scenes["Pool"] = () => copy = NewObject ("Pool").AddComponent<CharacterPool> ();
		SceneManager.LoadScene ("Menu");
		CharacterPool first = CharacterPool.instance;
		SceneManager.LoadScene ("Pool");
		Assert.True (first == CharacterPool.instance && first != null && copy == null);
		MadLevel.LoadLevelByName ("Level 1");
		// Choosing character 1 instead of the default spawns Indy Boy rather than the Super Boy of
		// the default run.
		Manager<TransitionStart> ().levelCharacter = 1;
		Engine.Step ();
		Assert.Equal ("Indy Boy(Clone)", Scenes.Player.name);
	}

	[Fact]
	public void TimerCountsWhileActiveAndNotWhilePaused (){
		StartLevel ();
		var timer = Manager<Timer> ();
		float before = timer.time;
		Engine.Run (1);
		// Time is kept in milliseconds: one simulated second adds about 1000, within one unit
		// either way.
		Assert.InRange (timer.time - before, 999, 1001);
		// P held for one frame pauses the level, and while paused a full second leaves the time
		// unchanged.
		Input.SetKey (KeyCode.P, true);
		Engine.Step ();
		Input.SetKey (KeyCode.P, false);
		before = timer.time;
		Engine.Run (1);
		Assert.Equal (before, timer.time);
		// A second press of P resumes the level, which shows as timeScale back at 1.
		Input.SetKey (KeyCode.P, true);
		Engine.Step ();
		Assert.Equal (1, Time.timeScale);
		// 12345 ms is 12.345 s and formats with two decimals as 12.35. Play sets the invariant
		// culture, so the decimal separator is a point.
		Assert.Equal ("Time: 12.35s", timer.FormatTime (12345));
		Assert.Equal ("Best Time: 12.35s", timer.FormatBestTime (12345));
		// An EndTimer wired to the same game manager stops the count after one frame, even though
		// the level is running.
		NewObject ("End").AddComponent<EndTimer> ().gameManager = Scenes.gameManager;
		Engine.Step ();
		before = timer.time;
		Engine.Run (1);
		Assert.Equal (before, timer.time);
		timer.ResetTimer ();
		Assert.Equal (0, timer.time);
	}

	[Fact]
	public void PlayerTakesAGemThatResetPutsBack (){
		StartLevel ();
		Collider2D gem = Scenes.gems[0];
		// Saved before pickup so the test can check that Reset returns the gem to exactly this
		// place.
		Vector3 place = gem.transform.position;
		Scenes.RunTo (gem);
		Assert.Equal (1, Manager<GemManager> ().currGems);
		Assert.Contains ("Sound: Magic Points", log.ToString ());
		Assert.False (gem.enabled);
		Engine.Run (0.5f);
		Assert.NotEqual (place, gem.transform.position);
		gem.GetComponent<CollectGem> ().Reset ();
		Assert.True (gem.enabled);
		Assert.Equal (place, gem.transform.position);
	}

	[Fact]
	public void OtherTouchesKnockGemsAwayAndTheCountStopsAtMax (){
		StartLevel ();
		// Lava touching a gem with no player involved takes the gem out of play, but the gem count
		// stays at 0.
		Engine.Contact (Scenes.lava, Scenes.gems[0]);
		Assert.False (Scenes.gems[0].enabled);
		var gems = Manager<GemManager> ();
		Assert.Equal (0, gems.currGems);
		gems.AddToGems ();
		gems.AddToGems ();
		Assert.False (gems.AllGemsAcquired ());
		// After four additions currGems is 3, so the count stops at three. AllGemsAcquired is
		// false after two and true only at that cap.
		gems.AddToGems ();
		gems.AddToGems ();
		Assert.Equal (3, gems.currGems);
		Assert.True (gems.AllGemsAcquired ());
	}

	[Fact]
	public void CheckpointMovesTheRespawnPoint (){
		StartLevel ();
		// The checkpoint's facing is set before the player reaches it, so the values copied into
		// PlayerDeath and into the respawned character can be told apart from the default.
		Scenes.checkpoint.GetComponent<Checkpoint> ().xScale = -1;
		Scenes.RunTo (Scenes.checkpoint);
		var death = Manager<PlayerDeath> ();
		Assert.Equal (Scenes.checkpoint.transform.position, GameObject.FindGameObjectWithTag ("Respawn").transform.position);
		Assert.Equal (-1, death.xScale);
		Assert.False (death.resetTimer);
		Die (Scenes.deathbox);
		Assert.Equal (-1, Scenes.Player.GetComponent<Character> ().facingDirection);
	}

	[Fact]
	public void LavaKillsAndThePlayerRespawns (){
		StartLevel ();
		GameObject player = Scenes.Player;
		Scenes.RunTo (Scenes.lava);
		Assert.Contains ("Sound: Ignition", log.ToString ());
		// The splash is logged at the player's position at the moment of death, written by
		// Vector3.ToString with two decimals.
		Assert.Contains ("Splash at " + player.transform.position, log.ToString ());
		Assert.False (player.GetComponentInChildren<SpriteRenderer> ().enabled);
		Assert.False (player.GetComponent<Character> ().enabled);
		Engine.Run (1.5f);
		// No checkpoint was reached, so the player respawns at the origin.
		Assert.Equal (new Vector3 (0, 0, 0), player.transform.position);
		Assert.True (player.GetComponentInChildren<SpriteRenderer> ().enabled);
		Assert.True (player.GetComponent<Character> ().enabled);
		// Each death activates the next dummy in the pool. The first life used index 0, so this
		// life uses index 1.
		Assert.True (Manager<EnableNewDummy> ().dummyObjects[1].activeSelf);
	}

	[Fact]
	public void DeathboxAndBossThrowTheDeathObject (){
		StartLevel ();
		GameObject death = Scenes.Player.GetComponentInChildren<DeathObjectReference> ().deathObject;
		// Takes the first child in the order Transform enumerates them; its velocity shows whether
		// the death object was thrown.
		Rigidbody2D piece = death.transform.Cast<Transform> ().First ().GetComponent<Rigidbody2D> ();
		Scenes.RunTo (Scenes.deathbox);
		Assert.Contains ("Sound: Splat", log.ToString ());
		Assert.True (death.activeSelf);
		Vector2 thrown = piece.velocity;
		Assert.True (thrown.y > 0);
		Engine.Run (1.5f);
		Assert.False (death.activeSelf);
		// After the respawn delay the death object is hidden again and its pieces are back at
		// their local origin.
		Assert.Equal (new Vector3 (0, 0, 0), piece.transform.localPosition);
		var boss = NewObject ("Boss").AddComponent<Collider2D> ();
		boss.isTrigger = true;
		boss.gameObject.AddComponent<Boss> ().GameManager = Scenes.gameManager;
		Scenes.RunTo (boss);
		Assert.True (death.activeSelf);
		// A boss kill throws the pieces harder upward than the deathbox did.
		Assert.True (piece.velocity.y > thrown.y);
		Engine.Run (1.5f);
		// After two deaths the third dummy, at index 2, is the active one.
		Assert.True (Manager<EnableNewDummy> ().dummyObjects[2].activeSelf);
	}

	[Fact]
	public void OnlyADeathBeforeTheCheckpointResetsTheTimer (){
		StartLevel ();
		Die (Scenes.lava);
		// A death before the checkpoint resets the timer, leaving under 600 ms on it. After the
		// checkpoint, a death leaves the run's earlier seconds on the timer, 3000 to 6000 ms.
		Assert.InRange (Manager<Timer> ().time, 1, 600);
		Scenes.RunTo (Scenes.checkpoint);
		Die (Scenes.deathbox);
		Assert.InRange (Manager<Timer> ().time, 3000, 6000);
	}

	[Fact]
	public void EachLifeIsRecordedByANewDummy (){
		StartLevel ();
		var dummies = Manager<EnableNewDummy> ();
		var first = dummies.dummyObjects[0].GetComponent<ReplayPlayer> ();
		Scenes.RunTo (Scenes.lava);
		// The first dummy's recording ends at x 6, to three decimal places, when the player dies
		// in the lava.
		Assert.Equal (6, first.posX.Last (), 3);
		Engine.Run (1.5f);
		int recorded = first.posX.Count;
		Engine.Run (0.5f);
		// Once its life has ended, the first dummy stops recording: another half second adds no
		// positions.
		Assert.Equal (recorded, first.posX.Count);
		Assert.Same (dummies.dummyObjects[1], dummies.currDummy);
		// The camera now follows the new current dummy, which is already recording.
		Assert.Same (dummies.currDummy.transform, dummies.getCameraTarget ());
		Assert.NotEmpty (dummies.currDummy.GetComponent<ReplayPlayer> ().posX);
	}

	[Fact]
	public void DummyPoolWrapsAroundWhenEveryDummyIsUsed (){
		StartLevel ();
		var dummies = Manager<EnableNewDummy> ();
		Die (Scenes.lava);
		Die (Scenes.lava);
		// The starting life and two deaths together use all three dummies.
		Assert.All (dummies.dummyObjects, d => Assert.True (d.activeSelf));
		Die (Scenes.lava);
		// The third death wraps back to index 0, and the other two dummies are inactive.
		Assert.Equal (new[] { true, false, false }, dummies.dummyObjects.Select (d => d.activeSelf));
		Assert.Same (dummies.dummyObjects[0], dummies.currDummy);
		// Index 0 holds a short list of 1 to 30 positions, as expected for a recording started at
		// this respawn.
		Assert.InRange (dummies.currDummy.GetComponent<ReplayPlayer> ().posX.Count, 1, 30);
	}

	[Fact]
	public void LevelEndShowsTheResultAndReplaysEveryLife (){
		StartLevel ();
		Die (Scenes.lava);
		// The platform is lifted to y 3 here; after the ending it is expected at (20, 0, 0) with
		// its collider off.
		Scenes.platform.transform.position = new Vector3 (20, 3, 0);
		Scenes.RunTo (Scenes.gems[0]);
		Scenes.RunTo (Scenes.gems[1]);
		Scenes.RunTo (Scenes.gems[2]);
		Scenes.RunTo (Scenes.door);
		var door = Scenes.door.GetComponent<EndDoor> ();
		// At the door the controls, the pause button, the timer and the character are all switched
		// off together.
		Assert.False (door.MobileControls.activeSelf || door.pauseButton.activeSelf || Manager<Timer> ().levelActive || Scenes.Player.GetComponent<Character> ().enabled);
		Engine.Run (0.9f);
		Assert.True (Scenes.Player.activeSelf);
		Engine.Run (1.4f);
		// By 2.3 seconds the player has gone but the result screen is not yet shown; the 10
		// seconds that follow cover the rest of the sequence.
		Assert.False (Scenes.Player.activeSelf || Scenes.result.activeSelf);
		Engine.Run (10);
		string output = log.ToString ();
		foreach (string line in new[] { "Sound: sliding door", "Playlists muted", "Sound: Level Completed", "Playlists unmuted", "ShinyStar", "LightBoy", "StarRush" }) {
			Assert.Contains (line, output);
		}
		// HellBoy must not appear among the names logged for this run.
		Assert.DoesNotContain ("HellBoy", output);
		var complete = Scenes.result.GetComponent<LevelComplete> ();
		var timer = Manager<Timer> ();
		Assert.Equal (timer.FormatTime (timer.time), complete.currTime.text);
		Assert.Equal (timer.FormatBestTime (timer.time), complete.bestTime.text);
		Assert.Equal ("3/3", complete.gemText.text);
		Assert.True (MadLevelProfile.GetLevelBoolean ("Level 1", "star_3") && MadLevelProfile.IsCompleted ("Level 1"));
		// The submitted score is the timer value cut to a whole number by the long cast; for
		// example, 5234.7 becomes 5234.
		Assert.Contains ("Score " + (long)timer.time + " submitted to Level 1", output);
		Assert.All (Scenes.gems, gem => Assert.True (gem.enabled && gem.transform.position.y == 0));
		var dummies = Manager<EnableNewDummy> ();
		Assert.Equal (new[] { dummies.currDummy.transform }, Camera.main.GetComponent<ProCamera2D> ().targets);
		Assert.Equal (new Vector3 (20, 0, 0), Scenes.platform.transform.position);
		Assert.False (Scenes.platform.GetComponent<PolygonCollider2D> ().enabled);
		// The two dummies that were used, for the first life and the life after the lava, are
		// shown at the last x each recorded. The unused third stays hidden.
		foreach (ReplayPlayer dummy in dummies.dummyObjects.Take (2).Select (d => d.GetComponent<ReplayPlayer> ())) {
			Assert.True (dummy.GetComponent<SpriteRenderer> ().enabled);
			Assert.Equal (dummy.posX.Last (), dummy.transform.position.x);
		}
		Assert.False (dummies.dummyObjects[2].GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void BestTimeAndStarsKeepTheBestRun (){
		// A stored best of 1000000 ms means any finished run beats it.
		ObscuredPrefs.SetFloat ("Level 1", 1000000);
		StartLevel ();
		FinishLevel (0);
		float fastest = ObscuredPrefs.GetFloat ("Level 1");
		Assert.True (fastest < 1000000);
		Assert.False (MadLevelProfile.GetLevelBoolean ("Level 1", "star_1"));
		Assert.True (MadLevelProfile.IsCompleted ("Level 1"));
		Assert.DoesNotContain ("ShinyStar", log.ToString ());
		StartLevel ();
		// The extra second makes this run slower than the first, so the stored best must stay as
		// it was.
		Engine.Run (1);
		FinishLevel (2);
		Assert.Equal (fastest, ObscuredPrefs.GetFloat ("Level 1"));
		Assert.Equal (Manager<Timer> ().FormatBestTime (fastest), Scenes.result.GetComponent<LevelComplete> ().bestTime.text);
		StartLevel ();
		FinishLevel (1);
		// After runs with 0, 2 and 1 gems, star_2 is set. No run took all three gems, and star_3
		// stays unset.
		Assert.True (MadLevelProfile.GetLevelBoolean ("Level 1", "star_2"));
		Assert.False (MadLevelProfile.GetLevelBoolean ("Level 1", "star_3"));
	}

	[Fact]
	public void WorldsCountOnlyWhenEveryLevelIsCompletedOrStarred (){
		// Level 3 joins LightWorld beside Level 1, so the world counts as completed only once both
		// levels are.
		MadLevel.levels.Add (("Level 3", MadLevel.Type.Level, "LightWorld"));
		MadLevelProfile.SetCompleted ("Level 1", true);
		Assert.False (LevelComplete.LightWorldCompleted ());
		MadLevelProfile.SetCompleted ("Level 3", true);
		Assert.True (LevelComplete.LightWorldCompleted ());
		Assert.False (LevelComplete.DarkWorldCompleted ());
		MadLevelProfile.SetLevelBoolean ("Level 1", "star_1", true);
		MadLevelProfile.SetLevelBoolean ("Level 3", "star_3", true);
		// Each set flag counts once: star_1 on one level and star_3 on the other give 2, not 1 +
		// 3.
		Assert.Equal (2, LevelComplete.CountAcquiredStars ("LightWorld"));
		Assert.Equal (6, LevelComplete.CountAvailableStars ("LightWorld"));
	}

	[Fact]
	public void SignedOutRunsSubmitNothingAndMutedMusicStaysMuted (){
		// A failing connection code keeps the run signed out, so the finish must submit no score
		// and unlock no achievement.
		GooglePlayConnection.failureCode = 7;
		// With the BgmMuted pref set and the playlists already muted, the level end must leave the
		// music muted rather than unmute it after the completion sound.
		ObscuredPrefs.SetBool ("BgmMuted", true);
		MasterAudio.MuteAllPlaylists ();
		StartLevel ();
		FinishLevel ();
		string output = log.ToString ();
		Assert.DoesNotContain ("submitted", output);
		Assert.DoesNotContain ("Achievement", output);
		Assert.True (MasterAudio.playlistsMuted);
		Assert.DoesNotContain ("Playlists unmuted", output);
	}
}
