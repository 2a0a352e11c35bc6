using UnityEngine;

namespace MadLevelManager {

// Attach this script to any MadSprite (or any object with a collider)
// and it will allow the user to reset the profile and reload the
// current level.
[AddComponentMenu("MadLevelManager/Example/Reset Profile")]
public class ResetProfileScript : MonoBehaviour {

	public bool resetOnRKey = false;

	void Start () {
		// if there's a MadSprite attached to this object, add some
		// more features to it:
		// - make it scale when user moves the mouse over the button
		// - reset the profile when the user presses or taps the button
		MadSprite sprite = GetComponent<MadSprite>();
		if (sprite != null) {
			// Hover grows the sprite to 1.5 over one second, and leaving returns it to 1.
			sprite.onMouseEnter += (MadSprite s) => {
				sprite.AnimScaleTo(Vector3.one * 1.5f, 1, MadiTween.EaseType.easeOutElastic);
			};

			sprite.onMouseExit += (MadSprite s) => {
				sprite.AnimScaleTo(Vector3.one, 1, MadiTween.EaseType.easeOutElastic);
			};

			// The handler is assigned to onTap, then the same delegate is added to onMouseDown, so
			// both tap and click reset.
			sprite.onMouseDown += sprite.onTap = (MadSprite s) => {
				MadLevelProfile.Reset();
				MadLevel.ReloadCurrent();
			};
		}
	}

	void Update () {
		// Off by default. GetKeyDown is true only on the frame that R is pressed.
		if (resetOnRKey && Input.GetKeyDown(KeyCode.R)) {
			MadLevelProfile.Reset();
			MadLevel.ReloadCurrent();
		}
	}
}

}
