/*
 * Spins the object about its Y axis at 300 degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	void Update () {
		transform.Rotate (new Vector3 (0f, 30f, 0f) * Time.deltaTime * 10);
	}
}
