/*
 * Each frame, when ctrl is set, reads zones 0 and 1 from it and polls zone 1's single touch: while
 * pressed it reads duration, position and drag deltas and logs the x delta; on the release frame
 * it reads start and end positions, 2 by 2 box portions, velocity and drag vector.
 */
using UnityEngine;

public class SwipeToMove : MonoBehaviour {

	public const int ZONESCREEN = 0;
	public const int ZONEZONE = 1;
	public TouchController ctrl;
	/// <summary>
	/// Inside this class the name Input means this field, so Unity's input class needs its full
	/// name here.
	/// </summary>
	public GameObject 		Input;

	// Update is called once per frame
	void Update () {
		if (ctrl != null)
		{
			TouchZone zoneScreen = (TouchZone) ctrl.GetZone (ZONESCREEN);
			TouchZone zoneZone 	 = (TouchZone) ctrl.GetZone (ZONEZONE);
			if (zoneZone.UniPressed ()) {
				float touchDur = zoneZone.GetUniTouchDuration();
				Vector2 pos = zoneZone.GetUniPos ();
				Vector2 delta = zoneZone.GetUniDragDelta ();
				Vector2 realDelta = zoneZone.GetUniDragDelta (true);

				// Logs on every frame the zone stays pressed.
				Debug.Log (delta.x);

				if (zoneZone.JustUniDragged ()) {
					if (delta.x >= 3f) {
					}
					if (delta.x <= -3f) {
					}
				}
					
				if (zoneZone.UniDragged()) {
					if (delta.x >= 3f) {
					}
					if (delta.x <= -3f) {
					}
				}

			}

			if (zoneZone.JustUniReleased ()) {
				Vector2 startPos = zoneZone.GetReleasedUniStartPos ();
				Vector2 endPos = zoneZone.GetReleasedUniEndPos ();
				int startSection = TouchZone.GetBoxPortion (2, 2, zoneZone.GetReleasedUniStartPos (TouchCoordSys.SCREEN_NORMALIZED));
				int endSection = TouchZone.GetBoxPortion (2, 2, zoneZone.GetReleasedUniEndPos (TouchCoordSys.SCREEN_NORMALIZED));
				Vector2 vel = zoneZone.GetReleasedUniDragVel ();
				Vector2 vec = zoneZone.GetReleasedUniDragVec ();

				if (zoneZone.ReleasedUniDragged ()) {
				}
			}
		}
	}
}
