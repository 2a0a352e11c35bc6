// The game's scenes, built in code the way the scene files hold them (no art), and the host's moves.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Com.LuisPedroFonseca.ProCamera2D;
using RavingBots.Water2D;
using MadLevelManager;

/// <summary>
/// Level assigns these fields each time it builds the level, and Program reads them afterwards;
/// Menu and Register leave them as they were.
/// </summary>
public static class Scenes {
	public static GameObject gameManager, result, platform;
	public static Collider2D[] gems;
	public static Collider2D checkpoint, lava, deathbox, door;

	/// <summary>
	/// Clearing MadLevel.levels first keeps a second Register call from listing each level twice.
	/// </summary>
	public static void Register (){
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Level 1"] = Level;
		MadLevel.levels.Clear ();
		MadLevel.levels.Add (("Level 1", MadLevel.Type.Level, "LightWorld"));
		// Listed only, so the dark world is not completed by an empty list.
		MadLevel.levels.Add (("Level 2", MadLevel.Type.Level, "DarkWorld"));
	}

	/// <summary>
	/// x is set after the parent, so it is a world position, not an offset from the parent; y is
	/// always 0.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, string tag = "Untagged"){
		var go = new GameObject (name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3 (x, 0, 0);
		return go;
	}

	/// <summary>
	/// Colliders are triggers unless trigger is false; Engine.Contact sends trigger messages when
	/// either side is one.
	/// </summary>
	static T Collider<T> (string name, float x, bool trigger = true, GameObject parent = null, string tag = "Untagged") where T : Collider2D, new (){
		T collider = Make (name, parent, x, tag).AddComponent<T> ();
		collider.isTrigger = trigger;
		return collider;
	}

	static void MainCamera (){
		GameObject camera = Make ("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<ProCamera2D> ();
		camera.AddComponent<ProCamera2DTransitionsFX> ();
	}

	static void Menu (){
		MainCamera ();
		Make ("CharacterPool").AddComponent<CharacterPool> ().characterPool = new[] { Character ("Super Boy"), Character ("Indy Boy") };
		var connect = Make ("Sign-in Button").AddComponent<ConnectOnStartup> ();
		connect.google = connect.gameObject.AddComponent<Image> ();
		connect.signIn = new Sprite { name = "signIn" };
		connect.signOut = new Sprite { name = "signOut" };
		Make ("Ad").AddComponent<InterAd> ();
	}

	// A character prefab: the root with Character and the sprite, the "Player" child with its collider and
	// references, and the hidden death object of pieces.
	static GameObject Character (string name){
		GameObject root = Make (name);
		var character = root.AddComponent<PlatformerPro.Character> ();
		GameObject sprite = Make ("Sprite", root);
		// The sprite starts hidden; PlayerDeath enables the first SpriteRenderer under the root
		// again on respawn.
		sprite.AddComponent<SpriteRenderer> ().enabled = false;
		sprite.AddComponent<Animator> ();
		GameObject death = Make ("Death", root);
		for (int i = 0; i < 4; i++) {
			GameObject piece = Make ("Piece", death);
			piece.AddComponent<Rigidbody2D> ();
			piece.AddComponent<DeathForce> ();
		}
		// Inactive, so the pieces and their DeathForce get no Awake, Start or Update until the
		// death object is activated.
		death.SetActive (false);
		// PlayerDeath relies on this layout: from the object tagged Player it reads both
		// references and moves its parent, the root, to the Respawn point.
		GameObject player = Collider<Collider2D> ("Player", 0, false, root, "Player").gameObject;
		player.AddComponent<PlatformerPro.CharacterReference> ().Character = character;
		player.AddComponent<DeathObjectReference> ().deathObject = death;
		// Prefabs are assets: inactive, and kept across scenes.
		root.SetActive (false);
		UnityEngine.Object.DontDestroyOnLoad (root);
		return root;
	}

	/// <summary>
	/// While Engine.Load builds a scene, Engine.loading keeps AddComponent from sending Awake, so
	/// every field set below is in place when Load wakes the roots afterwards.
	/// </summary>
	static void Level (){
		MainCamera ();
		// PlayerDeath moves the character root to the first active object tagged Respawn, here at
		// x 0.
		GameObject respawn = Make ("Respawn", tag: "Respawn");
		gameManager = Make ("GameManager");
		GameObject dummies = Make ("DummyPool");
		for (int i = 0; i < 3; i++) {
			GameObject dummy = Make ("Dummy " + i, dummies);
			dummy.AddComponent<SpriteRenderer> ().enabled = false;
			dummy.AddComponent<ReplayPlayer> ();
			dummy.SetActive (false);
		}
		gameManager.AddComponent<Timer> ();
		gameManager.AddComponent<GemManager> ().maxGems = 3;
		gameManager.AddComponent<PlayerDeath> ();
		var enableNewDummy = gameManager.AddComponent<EnableNewDummy> ();
		// Children enumerate in the order they were added, so dummyObjects is Dummy 0, 1, 2.
		enableNewDummy.dummyObjects = dummies.transform.Cast<Transform> ().Select (t => t.gameObject).ToList ();
		gameManager.AddComponent<LevelMenus> ();
		gameManager.AddComponent<AchievementManager> ();
		var start = gameManager.AddComponent<TransitionStart> ();
		start.DummyPool = dummies.transform;
		start.FirstDummy = enableNewDummy.currDummy = enableNewDummy.dummyObjects[0];
		start.RespawnPoint = respawn;

		GameObject gemPool = Make ("Gems");
		// Gems sit at x 3, 12 and 15 under a root at x 0; maxGems 3 above matches this count.
		gems = new[] { 3f, 12f, 15f }.Select (x => Collider<PolygonCollider2D> ("Gem", x, parent: gemPool)).ToArray ();
		foreach (Collider2D gem in gems) {
			gem.gameObject.AddComponent<Rigidbody2D> ();
			gem.gameObject.AddComponent<CollectGem> ().gameManager = gameManager;
		}
		lava = Collider<Collider2D> ("Lava", 6);
		var lavaScript = lava.gameObject.AddComponent<Lava> ();
		lavaScript.GameManager = gameManager;
		lavaScript.SplashObject = Make ("Splash", lava.gameObject);
		lavaScript.SplashObject.AddComponent<Water2DSplashFX> ();
		checkpoint = Collider<Collider2D> ("Checkpoint", 9);
		checkpoint.gameObject.AddComponent<Checkpoint> ().gameManager = gameManager;
		GameObject hazards = Make ("Hazards");
		// Neither the deathbox nor the Player collider is a trigger, so a contact sends
		// OnCollisionEnter2D with a Collision2D.
		deathbox = Collider<Collider2D> ("Deathbox", 18, false, hazards, "DeathBox");
		deathbox.gameObject.AddComponent<Deathbox> ().GameManager = gameManager;
		platform = Collider<PolygonCollider2D> ("Platform", 20, false, hazards, "MovingPlatform").gameObject;
		platform.AddComponent<PlatformerPro.UpAndDownPlatform> ();

		result = Make ("Result UI");
		var levelComplete = result.AddComponent<LevelComplete> ();
		levelComplete.gameManager = gameManager;
		levelComplete.currTime = Make ("Time", result).AddComponent<Text> ();
		levelComplete.bestTime = Make ("Best Time", result).AddComponent<Text> ();
		levelComplete.gemText = Make ("Gems", result).AddComponent<Text> ();
		levelComplete.dummyPool = dummies.transform;
		levelComplete.gemPool = gemPool.transform;
		levelComplete.Hazards = hazards.transform;
		levelComplete.timeTillReplay = 2;
		// Built inactive, so LevelComplete gets no Awake or Update until result is activated;
		// EndDoor holds it as UIObject.
		result.SetActive (false);

		door = Collider<Collider2D> ("End Door", 24);
		var endDoor = door.gameObject.AddComponent<EndDoor> ();
		endDoor.openDoor = Make ("Door Opening", door.gameObject).AddComponent<tk2dSpriteAnimator> ();
		endDoor.closeDoor = Make ("Door Closing", door.gameObject).AddComponent<tk2dSpriteAnimator> ();
		endDoor.UIObject = result;
		endDoor.gameManager = gameManager;
		endDoor.pauseButton = Make ("Pause Button");
		endDoor.MobileControls = Make ("Mobile Controls");
	}

	/// <summary>
	/// Looked up on every use, so it follows whatever LevelMenus.player holds at that moment.
	/// </summary>
	public static GameObject Player => gameManager.GetComponent<LevelMenus> ().player;

	// As input and physics would: the character runs a tenth of a unit a frame to the target, then touches it.
	public static void RunTo (Collider2D target){
		Vector3 from = Player.transform.position;
		float distance = target.transform.position.x - from.x;
		// n is the distance in tenths, rounded up: from x 0 to the gem at 3, n = 30 frames through
		// 0.1 to 3.0; a distance of 0 gives no frames but still the contact.
		for (int i = 1, n = (int)Math.Ceiling (Math.Abs (distance) * 10); i <= n; i++) {
			// Each position is computed from the start, not the last frame, so the final step
			// lands on the target's x.
			Player.transform.position = new Vector3 (from.x + distance * i / n, 0, 0);
			Engine.Step ();
		}
		// The first active Collider2D on the player or below it is the one that touches.
		Engine.Contact (Player.GetComponentInChildren<Collider2D> (), target);
	}
}
