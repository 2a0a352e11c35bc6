using UnityEngine;

public class Timer : MonoBehaviour {

	public float time;
	public bool levelActive;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.P))
		{
			// P toggles pause. With timeScale at 0, deltaTime is 0, so time stops counting while
			// paused.
			if(Time.timeScale == 1)
				Time.timeScale = 0;
			else
				Time.timeScale = 1;
		}

		if (levelActive)
			time += (Time.deltaTime * 1000);
	}

	public string FormatTime(float currTime)
	{
		//Build a string in seconds from a float containing time in milliseconds
		return "Time: " + (currTime/1000).ToString("F2") + "s";
	}
	
	public string FormatBestTime(float currTime)
	{
		//Build a string in seconds from a float containing time in milliseconds
		return "Best Time: " + (currTime/1000).ToString("F2") + "s";
	}

	public void ChangeActiveState()
	{
		// This flips the flag rather than setting it.
		levelActive = !levelActive;
	}

	public void ResetTimer()
	{
		time = 0;
	}
}
