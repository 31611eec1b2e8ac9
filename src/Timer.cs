/*
 * Counts play time only while the level is unfinished and the camera allows play, and shows it as
 * mm:ss.
 */
using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour
{

	Text timerText;
	float curTime;
	public RotateCamera rotateCamera;
	private void Awake()
	{
		timerText = GetComponent<Text>();
	}

	void Update()
	{
		if (PlayerMovement.isfinished == false && rotateCamera.canPlay == true)
		{
			curTime += Time.deltaTime;
			// Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as 02:05.
			int min = (int)(curTime / 60);
			int sec = (int)(curTime % 60);

			timerText.text = string.Format("{0:00}:{1:00}", min, sec);
		}
	}

	public float GetTotalTime()
	{
		return curTime;
	}
}
