/*
 * Picks a scene index and loads it asynchronously while a slider mirrors the load progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

	int levelToBeLoaded;
	AsyncOperation async;

	public Slider progress;

	void Awake() {
		// A menu choice wins and is used once; otherwise the saved highest level loads, with 22
		// mapped to scene 0; with neither key, scene 2 loads.
		if (PlayerPrefs.HasKey("LevelSelect")) {
			levelToBeLoaded = PlayerPrefs.GetInt ("LevelSelect");
			PlayerPrefs.DeleteKey ("LevelSelect");
		} 
		else if (PlayerPrefs.HasKey ("HighestLevel")) {
			levelToBeLoaded = PlayerPrefs.GetInt ("HighestLevel");
            if(levelToBeLoaded == 22)
            {
                levelToBeLoaded = 0;
                PlayerPrefs.SetInt("HighestLevel", 2);
            }
		} 
		else
			levelToBeLoaded = 2;
	}

	void Start() {
		StartCoroutine(Load ());
	}

	void Update() {
		progress.value = async.progress;
	}
		
	IEnumerator Load() {
		async = SceneManager.LoadSceneAsync (levelToBeLoaded);
		yield return async;
	}
}
