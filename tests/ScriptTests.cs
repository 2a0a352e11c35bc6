/*
 * Tests single scripts of the game. Most tests build a few GameObjects by hand with NewObject and
 * AddComponent, step the engine one frame or a stretch of time, and then check component fields,
 * the GUI.drawn list, the captured log or the stored prefs. The menu tests load the Menu scene
 * instead and reach its objects through Find, which returns one loaded object of the given type.
 * Some tests replace an Engine.scenes entry with their own builder, so that loading that scene
 * creates only what the test needs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using MadLevelManager;
using Xunit;

public class ScriptTests : Play {
	static T Find<T> () where T : Object => (T)Object.FindObjectOfType (typeof (T));

	[Fact]
	public void FirstLaunchStoresTheKeyAndConnects (){
		SceneManager.LoadScene ("Menu");
		var connect = Find<ConnectOnStartup> ();
		// Before two seconds have passed no ConnectOnStart key exists yet, and the button still
		// shows signIn.
		Engine.Run (1.9f);
		Assert.False (ObscuredPrefs.HasKey ("ConnectOnStart"));
		Assert.Equal ("signIn", connect.google.sprite.name);
		Engine.Run (0.2f);
		Assert.True (ObscuredPrefs.GetBool ("ConnectOnStart"));
		Assert.Contains ("Connected!", log.ToString ());
		Assert.Equal ("signOut", connect.google.sprite.name);
	}

	[Fact]
	public void LaterLaunchesConnectOnlyWhileTheKeyIsTrueAndSignedOut (){
		ObscuredPrefs.SetBool ("ConnectOnStart", false);
		SceneManager.LoadScene ("Menu");
		Engine.Run (3);
		Assert.DoesNotContain ("Connect", log.ToString ());
		ObscuredPrefs.SetBool ("ConnectOnStart", true);
		SceneManager.LoadScene ("Menu");
		Engine.Run (3);
		SceneManager.LoadScene ("Menu");
		Engine.Run (3);
		// Two menu loads with the key true log Connected! only once: the second load finds the
		// player already signed in and does not connect again.
		Assert.Single (log.ToString ().Split ('\n'), line => line == "Connected!");
	}

	[Fact]
	public void FailedConnectionLogsItsCodeAndStopsAutoConnect (){
		GooglePlayConnection.failureCode = 7;
		SceneManager.LoadScene ("Menu");
		Engine.Run (3);
		Assert.Contains ("Connection failed with code: 7", log.ToString ());
		// A failed connection stores the key as false, which, as the test before this one shows,
		// keeps later launches from connecting.
		Assert.False (ObscuredPrefs.GetBool ("ConnectOnStart"));
		Assert.Equal ("signIn", Find<ConnectOnStartup> ().google.sprite.name);
	}

	[Fact]
	public void AdsShowUntilTheyArePurchased (){
		SceneManager.LoadScene ("Menu");
		Engine.Step ();
		Assert.Equal ("Menu_Ad", Find<InterAd> ().sceneBannerId);
		Find<InterAd> ().ShowBanner ();
		Assert.Contains ("Advertisement shown", log.ToString ());
		ObscuredPrefs.SetBool ("Ad_Purchase", true);
		SceneManager.LoadScene ("Menu");
		Engine.Step ();
		// The log is cleared after the reload, so only this ShowBanner call can add the text.
		log.GetStringBuilder ().Clear ();
		Find<InterAd> ().ShowBanner ();
		Assert.DoesNotContain ("Advertisement shown", log.ToString ());
	}

	[Fact]
	public void ResetProfileButtonScalesAndResetsTheProfile (){
		int builds = 0;
		MadSprite sprite = null;
		Engine.scenes["Level Select"] = () => {
			builds++;
			sprite = NewObject ("Reset").AddComponent<MadSprite> ();
			// Only the third build reacts to the R key. The first load is build 1, the two clicks
			// below each reload the scene for builds 2 and 3, and the R press reloads once more,
			// which is why four builds are expected.
			sprite.gameObject.AddComponent<ResetProfileScript> ().resetOnRKey = builds == 3;
		};
		SceneManager.LoadScene ("Level Select");
		Engine.Step ();
		sprite.gameObject.SendMessage ("OnMouseEnter");
		Assert.Equal (Vector3.one * 1.5f, sprite.transform.localScale);
		sprite.gameObject.SendMessage ("OnMouseExit");
		Assert.Equal (Vector3.one, sprite.transform.localScale);
		foreach (string message in new[] { "OnMouseDown", "OnTap" }) {
			MadLevelProfile.SetCompleted ("Level 1", true);
			sprite.gameObject.SendMessage (message);
			Assert.False (MadLevelProfile.IsCompleted ("Level 1"));
			// This step lets the reload triggered by the click happen, so the next message goes to
			// the newly built sprite.
			Engine.Step ();
		}
		MadLevelProfile.SetCompleted ("Level 1", true);
		Input.SetKey (KeyCode.R, true);
		Engine.Step ();
		Assert.Equal (4, builds);
		Assert.False (MadLevelProfile.IsCompleted ("Level 1"));
	}

	[Fact]
	public void LoseButtonDrawsLoseAndGoesToLevelSelect (){
		// Registers Level Select as an empty scene, so the lose button's scene load builds
		// nothing.
		Engine.scenes["Level Select"] = () => { };
		NewObject ("Camera").AddComponent<Camera> ().gameObject.tag = "MainCamera";
		GameObject lose = NewObject ("Lose");
		lose.transform.position = new Vector3 (1, 0, 0);
		lose.AddComponent<LoseScript> ();
		Engine.Step ();
		Assert.Contains ((new Rect (1018, 440, 100, 50), "Lose"), GUI.drawn);
		lose.SendMessage ("OnMouseDown");
		Assert.Contains ("Level lost", log.ToString ());
		Assert.Equal ("Level Select", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void LoadingBarFollowsProgressAndInstructionDrawsItsText (){
		var screen = NewObject ("Loading Screen").AddComponent<MadLevelLoadingScreen> ();
		var bar = NewObject ("Bar").AddComponent<MadSprite> ();
		bar.gameObject.AddComponent<MadLevelLoadingBar> ();
		NewObject ("Instruction").AddComponent<Instruction> ().text = "Tap to jump";
		screen.progress = 0.4f;
		Engine.Step ();
		Assert.Equal (0.4f, bar.fillValue);
		screen.progress = 0.9f;
		Engine.Step ();
		Assert.Equal (0.9f, bar.fillValue);
		// The instruction text is found with a default Rect, which is what GUILayout.Box records,
		// so it was drawn through layout and not at a fixed position.
		Assert.Contains ((new Rect (), "Tap to jump"), GUI.drawn);
	}

	[Fact]
	public void BatFacesTheWayItMoves (){
		GameObject bat = NewObject ("Bat");
		var sprite = bat.AddComponent<tk2dSprite> ();
		bat.AddComponent<Bat> ();
		sprite.scale = new Vector3 (-1, 1, 1);
		Engine.Step ();
		bat.transform.position = new Vector3 (1, 0, 0);
		Engine.Step ();
		// Moving right gives a scale x of 1 and moving back left gives -1, so the sprite's x scale
		// follows the direction of movement.
		Engine.Step ();
		Assert.Equal (1, sprite.scale.x);
		bat.transform.position = new Vector3 (0.5f, 0, 0);
		Engine.Step ();
		Assert.Equal (-1, sprite.scale.x);
	}

	[Fact]
	public void TrailShowsWhileAirborneAndFadesOnTheGround (){
		var character = NewObject ("Character").AddComponent<PlatformerPro.Character> ();
		GameObject trailObject = NewObject ("Trail", character.gameObject);
		var trail = trailObject.AddComponent<TrailRenderer> ();
		trail.sortingLayerName = "Background";
		trail.enabled = false;
		trailObject.AddComponent<TrailRendFix> ().trail = trail;
		character.grounded = false;
		Engine.Step ();
		// One airborne frame moves the trail to the Default layer at order 3, turns it on and sets
		// its time to 0.4.
		Assert.Equal (("Default", 3, true, 0.4f), (trail.sortingLayerName, trail.sortingOrder, trail.enabled, trail.time));
		character.grounded = true;
		Engine.Run (0.1f);
		// A tenth of a second on the ground shortens the trail only a little, to between 0.39 and
		// 0.399; taking off again restores 0.4 at once.
		Assert.InRange (trail.time, 0.39f, 0.399f);
		character.grounded = false;
		Engine.Step ();
		Assert.Equal (0.4f, trail.time);
	}

	[Fact]
	public void ParticlesDrawInFrontAndGroundEffectsTakeTheFirstFreeOne (){
		GameObject particles = NewObject ("Particles");
		particles.AddComponent<ParticleSystem> ();
		var renderer = particles.AddComponent<Renderer> ();
		particles.AddComponent<VisibleParticle> ();
		Engine.Step ();
		Assert.Equal ("Foreground", renderer.sortingLayerName);
		var ground = NewObject ("Ground").AddComponent<GroundParticleReference> ();
		ground.groundParticles = new[] { NewObject ("Dust"), NewObject ("Dust") };
		ground.groundParticles[0].SetActive (false);
		ground.groundParticles[1].SetActive (false);
		// With both dust objects inactive, one call activates only the first.
		ground.PlayGroundEffect ();
		Assert.True (ground.groundParticles[0].activeSelf);
		Assert.False (ground.groundParticles[1].activeSelf);
	}

	[Fact]
	public void FpsDrawsTheFrameTimeAndDisableUIHidesAfterThreeSeconds (){
		NewObject ("FPS").AddComponent<FPS> ();
		GameObject ui = NewObject ("Hint");
		ui.AddComponent<DisableUI> ();
		Engine.Run (2.9f);
		Assert.True (ui.activeSelf);
		// The engine's frame time shows as 20.0 ms, and 1000 / 20 gives the 50 fps beside it.
		Assert.Equal ("20.0 ms (50 fps)", GUI.drawn[0].text);
		Engine.Run (0.2f);
		Assert.False (ui.activeSelf);
	}

	[Fact]
	public void SwipeLogsTheHorizontalDrag (){
		var zone = new TouchZone ();
		var swipe = NewObject ("Swipe").AddComponent<SwipeToMove> ();
		swipe.ctrl = swipe.gameObject.AddComponent<TouchController> ();
		swipe.ctrl.zones = new[] { new TouchZone (), zone };
		zone.Touch (new Vector2 (100, 100));
		Engine.Step ();
		zone.Touch (new Vector2 (160, 100));
		Engine.Step ();
		zone.Release ();
		Engine.Step ();
		// Three frames log two lines: 0, then 60, which is the drag from x 100 to x 160. Carriage
		// returns are removed so that the check holds for both line-ending styles.
		Assert.Equal ("0\n60\n", log.ToString ().Replace ("\r", ""));
	}
}
