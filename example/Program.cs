// The start: loads the menu until sign-in has answered, then plays the level to the end of the replay.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using MadLevelManager;

// Register fills Engine.scenes, the builders Engine.Load looks each scene name up in, so it has to
// come before any scene loads.
Scenes.Register ();
SceneManager.LoadScene ("Menu");
// At Engine.step 0.02, 2.5 s is 125 frames.
Engine.Run (2.5f);
MadLevel.LoadLevelByName ("Level 1");
Engine.Run (1.5f);
Scenes.RunTo (Scenes.gems[0]);
Scenes.RunTo (Scenes.lava);
// 75 frames, longer than the one-second wait in PlayerDeath before a respawn.
Engine.Run (1.5f);
// RunTo starts wherever the player stands now, not where the last target was.
Scenes.RunTo (Scenes.checkpoint);
Scenes.RunTo (Scenes.gems[1]);
Scenes.RunTo (Scenes.gems[2]);
Scenes.RunTo (Scenes.deathbox);
Engine.Run (1.5f);
Scenes.RunTo (Scenes.door);
Engine.Run (10);

var levelComplete = Scenes.result.GetComponent<LevelComplete> ();
Console.WriteLine ("Result screen: " + levelComplete.currTime.text + " | " + levelComplete.bestTime.text + " | Gems: " + levelComplete.gemText.text);
foreach (string key in new[] { "star_1", "star_2", "star_3" }) {
	Console.WriteLine ("Level 1 " + key + ": " + MadLevelProfile.GetLevelBoolean ("Level 1", key));
}
Console.WriteLine ("Level 1 completed: " + MadLevelProfile.IsCompleted ("Level 1"));
foreach (GameObject dummy in Scenes.gameManager.GetComponent<EnableNewDummy> ().dummyObjects) {
	Console.WriteLine (dummy.name + " replayed " + dummy.GetComponent<ReplayPlayer> ().posX.Count + " frames and ended at " + dummy.transform.position);
}
