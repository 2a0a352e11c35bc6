// Stand-in for the PlatformerPro asset: the character and the moving platforms, without physics or
// input; the host moves them.
using UnityEngine;

namespace PlatformerPro {
	public class Character : MonoBehaviour {
		public bool grounded = true;
		public int facingDirection = 1;

		public bool IsGrounded () => grounded;

		// The flag is always false in the scripts; its meaning is not known from them, so it is not read.
		public void Respawn (int facing, bool flag){
			facingDirection = facing;
		}
	}

	public class CharacterReference : MonoBehaviour {
		public Character Character;
	}

	// A platform remembers where the scene put it and goes back there when reset.
	public class Platform : MonoBehaviour {
		Vector3 start;

		protected void Awake () => start = transform.position;
		protected void GoBack () => transform.position = start;
	}

	public class WaypointMoverPlatform : Platform {
		public void ResetWaypoint () => GoBack ();
	}

	public class UpAndDownPlatform : Platform {
		public void ResetPlatform () => GoBack ();
	}

	public class BackAndForthPlatform : Platform {
		public void ResetPlatform () => GoBack ();
	}
}
