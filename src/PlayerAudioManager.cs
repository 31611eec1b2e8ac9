using UnityEngine;

/// <summary>
/// Source 0 is the rolling loop and source 1 is the wall impact. AudioManager.Start then applies
/// the saved setting through EnableSound or DisableSound.
/// </summary>
public class PlayerAudioManager : MonoBehaviour {

	AudioSource[] audioSource;
	Rigidbody rb;
	public int soundToBeLoaded;

	void Awake () {
		audioSource = GetComponents<AudioSource> ();
		rb = GetComponent<Rigidbody> ();

		soundToBeLoaded = PlayerPrefs.GetInt ("Sound");

		audioSource [0].enabled = false;
		audioSource [1].enabled = true;
	}

	void Update (){
		// The roll sound plays only above speed 2 and only while sound is on.
		if (rb.velocity.magnitude > 2f && soundToBeLoaded == 1)					//roll sound will play when the Rigidbody velocity is greater than 2
			audioSource [0].enabled = true;
		else 
			audioSource [0].enabled = false;
	}

	void OnTriggerEnter(Collider other) {											//when the player comes in contact
		if (other.tag == "Wall" && soundToBeLoaded == 1)							//enable the impact sound
			audioSource [1].Play ();
	}

	public void DisableSound () {
		soundToBeLoaded = 0;
		audioSource [0].enabled = false;
		audioSource [1].enabled = false;
	}

	public void EnableSound () {
		soundToBeLoaded = 1;
		audioSource [0].enabled = true;
		audioSource [1].enabled = true;
	}
}
