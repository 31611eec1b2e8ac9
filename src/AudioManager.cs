using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the music and click sound toggles. It expects at least two AudioSource components on this
/// object: index 0 is music and index 1 is the click sound.
/// </summary>
public class AudioManager : MonoBehaviour {

	Color disabledColor, enabledColor;

	public Image musicButton, soundButton;
	AudioSource[] audioSource;

	int musicToBeLoaded, soundToBeLoaded;

	GameObject player;
	bool playerPresent;

	PlayerAudioManager playerAudioManager;
				
	void Awake () {

		playerPresent = false;							//checks if the player is present
		// A missing key is created as 1, so a fresh install starts with music and sound on.
		if (!PlayerPrefs.HasKey ("Music"))									//if the music prefs is not set,
			PlayerPrefs.SetInt ("Music", 1);								//set it to 1.

		if (!PlayerPrefs.HasKey ("Sound"))									//if the sound prefs is not set,
			PlayerPrefs.SetInt ("Sound", 1);								//set it to 1.

		// Without an object tagged Player, as in menu scenes, only the two local sources are
		// toggled.
		if (GameObject.FindGameObjectWithTag ("Player")) {
			player = GameObject.FindGameObjectWithTag ("Player");
			playerAudioManager = player.GetComponent <PlayerAudioManager> ();
			playerPresent = true;
		}

		disabledColor = new Color(0.956f, 0.686f, 0.282f, 1);				//initialize disabled color
		enabledColor = new Color(1, 1, 1, 1);								//ini enabled color

		audioSource = GetComponents <AudioSource> ();						//get the audio from game object

		musicToBeLoaded = PlayerPrefs.GetInt ("Music");						//load music prefs
		soundToBeLoaded = PlayerPrefs.GetInt ("Sound");						//load sound prefs
	}

	/// <summary>
	/// Start runs after every Awake in the scene, so the saved preference here overrides the
	/// defaults PlayerAudioManager sets in its Awake.
	/// </summary>
	void Start () {

		// Only 0 means off. Any other stored value turns music on.
		if (musicToBeLoaded == 0) {											//if music prefs = 0, disable music and change the display button color
			audioSource [0].enabled = false;
			musicButton.color = disabledColor;
		} 
		else {																//else enable music and change the display button color
			audioSource [0].enabled = true;
			musicButton.color = enabledColor;
		}

		if (soundToBeLoaded == 0) {											//likewise in sound
			audioSource [1].enabled = false;
			soundButton.color = disabledColor;

			if (playerPresent) {											//additional, check if the player is present and disable its sound
				playerAudioManager.DisableSound ();
			}
		} 
		else {
			audioSource [1].enabled = true;
			soundButton.color = enabledColor;

			if (playerPresent) {											//See above
				playerAudioManager.EnableSound ();
			}
		}
	}

	public void Music () {	//Respective methods called from the Inspector of the button	

		// The toggle reads the source's enabled state, not the stored preference, so the button
		// always flips what the player hears.
		if (audioSource [0].enabled) {										//if music is true,disable and perform other tasks
			PlayerPrefs.SetInt ("Music", 0);								//set music prefs to 0
			audioSource [0].enabled = false;
			musicButton.color = disabledColor;
		} 
		else {																//else enable and perform other tasks
			PlayerPrefs.SetInt ("Music", 1);								//set music prefs to 1
			audioSource [0].enabled = true;
			musicButton.color = enabledColor;
		}
	}

	public void Sound () {

		if (audioSource [1].enabled) {										//do respective task as in Music, also handle 
			PlayerPrefs.SetInt ("Sound", 0);								//additional tasks by checking if player is present
			audioSource [1].enabled = false;
			soundButton.color = disabledColor;

			if (playerPresent)
				playerAudioManager.DisableSound ();

		} 
		else {
			PlayerPrefs.SetInt ("Sound", 1);
			audioSource [1].enabled = true;
			soundButton.color = enabledColor;

			if (playerPresent)
				playerAudioManager.EnableSound ();
		}
	}

	public void Click () {													//called when click sound is to be played

		if (audioSource [1].enabled) {										//if sound is enabled, play the click sound. Else do nothing
			audioSource [1].Play ();
		}
	}

	void OnApplicationQuit () {												//when the game is closed and the AudioManager 
		PlayerPrefs.DeleteKey ("Music");									//is destroyed delete the music and sound prefs
		PlayerPrefs.DeleteKey ("Sound");									//cause the next time the game is opened they are reestablished anyway
	}
}
