using UnityEngine;

namespace MadLevelManager {

// This script will be executed when player mouse clicks the lose sprite.
// It goes back to the level select screen.

// In addition to that, this script will show a text saying "Lose"
// above the sprite.
[AddComponentMenu("MadLevelManager/Example/Simple - Lose")]
public class LoseScript : MonoBehaviour {

	/// <summary>
	/// OnMouseDown fires only if this object has a collider.
	/// </summary>
	void OnMouseDown () {
		Debug.Log("Level lost", this);
		MadLevel.LoadLevelByName("Level Select");
	}

	void OnGUI () {
		// show a message above the sprite that represent the level.
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		// The label is 100 px wide and centred on the sprite's x. Screen y counts up from the
		// bottom and GUI y down from the top, so it is flipped.
		GUI.Label(new Rect(pos.x - 50, Screen.height - pos.y - 100, 100, 50), "Lose");
	}
}

}
