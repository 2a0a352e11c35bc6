using UnityEngine;
using MadLevelManager;

// add this script to any MadSprite that you want to use to show progress.
// this script will change fill value depending on how much level is loaded.
[AddComponentMenu("MadLevelManager/Example/Loading Screen - Progress")]
public class MadLevelLoadingBar : MonoBehaviour {

	private MadLevelLoadingScreen loadingScreen;
	private MadSprite bar;

	void Start () {
		// Looked up once in Start, so a loading screen must already exist in the scene.
		loadingScreen = FindObjectOfType(typeof(MadLevelLoadingScreen)) as MadLevelLoadingScreen;
		bar = GetComponent<MadSprite>();
	}

	void Update () {
		// Progress is copied every frame, so the bar follows the load.
		bar.fillValue = loadingScreen.progress;
	}
}
