/*
 * Draws a smoothed frame time in milliseconds and in frames per second at the top left of the
 * screen.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	float deltaTime = 0.0f;
	
	// Update is called once per frame
	void Update () {
		// Exponential moving average: each frame moves a tenth of the way toward the new frame
		// time, e.g. 0.020 and a frame of 0.0167 give 0.01967.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 50;
		style.normal.textColor = new Color (255.0f, 255.0f, 255.0f, 1.0f);
		

		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);

	}
}
