/*
 * Erases every saved preference, then reloads scene index 0.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class PlayerPrefsDelete : MonoBehaviour {

	public void Reset () {
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene (0);
	}
}
