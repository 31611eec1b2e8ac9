/*
 * Loads scene index 1 when Play is called; Awake sets that index.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour {

	int levelToBeLoaded;

	void Awake () {
		levelToBeLoaded = 1;
	}

	void Start () {
	}

	public void Play () {
		SceneManager.LoadScene (levelToBeLoaded);
	}
}
