using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public Transform target;												//transform of the player
	Vector3 offset;															//default offset for the camera to follow
	float smoothing = 5f;													//smooth speed for the camera to follow

	void Start() {
		offset = transform.position - target.position;						//Calculate the offset from target and screen sleepTimeout is altered.
		// Input is tilt only, so the screen is kept from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void FixedUpdate() {													//camera always slightly above the player

		Vector3 targetCamPos = offset + target.position;					//target position is player's position + offset

		// Following stops once the target drops below -1, the same height PlayerMovement treats as
		// game over.
		if (target.position.y >= -1f) {
			transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);						
		}																	//interpolate between current and required position to create smoothing
	}
}
