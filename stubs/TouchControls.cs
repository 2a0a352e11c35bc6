// Stand-in for the touch-controls asset: zones that the host presses, drags and releases with one touch,
// in screen pixels.
using UnityEngine;

public enum TouchCoordSys { SCREEN_PX, SCREEN_NORMALIZED }

public class TouchController : MonoBehaviour {
	public TouchZone[] zones;

	public TouchZone GetZone (int id) => zones[id];
}

public class TouchZone {
	bool pressed;
	Vector2 start, previous, current;
	float startTime, duration;
	int movedFrame = -1, dragFrame = -1, releaseFrame = -1;

	// The host puts the finger down at, or moves it to, a point; once each frame while it is down.
	public void Touch (Vector2 point){
		if (!pressed) {
			pressed = true;
			start = current = point;
			startTime = Time.time;
			dragFrame = -1;
		}
		previous = current;
		current = point;
		movedFrame = Time.frameCount;
		if (dragFrame < 0 && !point.Equals (start)) {
			dragFrame = Time.frameCount;
		}
	}

	public void Release (){
		pressed = false;
		duration = GetUniTouchDuration ();
		releaseFrame = Time.frameCount;
	}

	public bool UniPressed () => pressed;
	public float GetUniTouchDuration () => Time.time - startTime;
	public Vector2 GetUniPos () => current;
	public Vector2 GetUniDragDelta (bool raw = false) => movedFrame == Time.frameCount ? current - previous : Vector2.zero;
	public bool UniDragged () => pressed && dragFrame >= 0;
	public bool JustUniDragged () => pressed && dragFrame == Time.frameCount;
	public bool JustUniReleased () => releaseFrame == Time.frameCount;
	public bool ReleasedUniDragged () => dragFrame >= 0;
	public Vector2 GetReleasedUniStartPos (TouchCoordSys cs = TouchCoordSys.SCREEN_PX) => In (cs, start);
	public Vector2 GetReleasedUniEndPos (TouchCoordSys cs = TouchCoordSys.SCREEN_PX) => In (cs, current);
	public Vector2 GetReleasedUniDragVec () => current - start;
	public Vector2 GetReleasedUniDragVel () => duration > 0 ? GetReleasedUniDragVec () * (1 / duration) : Vector2.zero;

	static Vector2 In (TouchCoordSys cs, Vector2 p) => cs == TouchCoordSys.SCREEN_PX ? p : new Vector2 (p.x / Screen.width, p.y / Screen.height);

	// The cell of a normalized point in a grid of columns by rows, counted from the bottom left along rows.
	public static int GetBoxPortion (int columns, int rows, Vector2 normalized){
		int column = System.Math.Clamp ((int)(normalized.x * columns), 0, columns - 1);
		int row = System.Math.Clamp ((int)(normalized.y * rows), 0, rows - 1);
		return row * columns + column;
	}
}
