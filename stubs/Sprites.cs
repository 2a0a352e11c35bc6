// Stand-ins for the 2D Toolkit sprite components and the Water2D splash effect: nothing is drawn;
// animations and splashes are logged.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Vector3 scale = Vector3.one;
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public void Play () => Debug.Log (gameObject.name + " plays");
}

namespace RavingBots.Water2D {
	public class Water2DSplashFX : MonoBehaviour {
		public void PlayNew (float strength) => Debug.Log ("Splash at " + transform.position);
	}
}
