using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using GooglePlayGames;
using MadLevelManager;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a new run of the game on the engine stand-in, with what the scripts log captured.
public abstract class Play : IDisposable {
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter ();

	protected Play (){
		Engine.Reset ();
		ObscuredPrefs.DeleteAll ();
		MadLevelProfile.Reset ();
		MasterAudio.playlistsMuted = false;
		GooglePlayConnection.failureCode = 0;
		GooglePlayConnection.ActionConnectionResultReceived = null;
		Scenes.Register ();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut (log);
	}

	public void Dispose () => Console.SetOut (console);

	// The menu until sign-in has answered, then the level until the player is spawned.
	protected static void StartLevel (){
		SceneManager.LoadScene ("Menu");
		Engine.Run (2.5f);
		MadLevel.LoadLevelByName ("Level 1");
		Engine.Run (1.5f);
	}

	protected static T Manager<T> () => Scenes.gameManager.GetComponent<T> ();

	protected static void Die (Collider2D hazard){
		Scenes.RunTo (hazard);
		Engine.Run (1.5f);
	}

	// Every gem taken, then the door, then the result screen and the replay.
	protected static void FinishLevel (int gems = 3){
		for (int i = 0; i < gems; i++) {
			Scenes.RunTo (Scenes.gems[i]);
		}
		Scenes.RunTo (Scenes.door);
		Engine.Run (10);
	}

	protected static GameObject NewObject (string name, GameObject parent = null){
		var go = new GameObject (name);
		go.transform.parent = parent?.transform;
		return go;
	}
}
