using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {

	public Animator canvasAnimator;
	public Text displayText;
	public GameObject player;

	void Awake () {
		displayText = displayText.GetComponent <Text> ();
	}

	public void PauseButton() {

		// Deactivating the ball stops its physics at once. Time itself stops 2 s later.
		player.SetActive (false);
		displayText.text = "Game Paused";

		Invoke ("pauseDelay", 2f);

		canvasAnimator.SetTrigger ("Pause");						//timescale is set to 0 after 2s, so it is not abruptly stopped

	}

	void pauseDelay() {
		Time.timeScale = 0f;										
	}

	public void Resume() {
		player.SetActive (true);

		canvasAnimator.SetTrigger ("PauseReverse");
	
		displayText.text = string.Empty;

		CancelInvoke ();											//a pause still pending must not stop time after resume
		Time.timeScale = 1f;
	}
}
