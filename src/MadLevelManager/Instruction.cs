using UnityEngine;

namespace MadLevelManager {

// Add this script to a label or something similar. It will display the given text in a box.
[AddComponentMenu("MadLevelManager/Example/Loading Screen - Instruction")]
public class Instruction : MonoBehaviour {

	public string text;

	void OnGUI () {
		// Immediate-mode GUI redraws this box on every GUI event, sized to the text.
		GUILayout.Box(text);
	}
}

}
