/*
 * Holds the object at its starting rotation by restoring it every frame.
 */
using UnityEngine;

public class LockRotation : MonoBehaviour {

    Quaternion initialRotation;

	void Start () {
        initialRotation = transform.rotation;
	}
	
	void Update () {
        transform.rotation = initialRotation;	
	}
}
