using UnityEngine;

public class FireLightShadow : MonoBehaviour {

	public float IntensityRangeA, IntensityRangeB;			//range of intensity to be played between for the fire effect
	float intensity, end, start;							//the current intensity and the range it moves in
	bool reverse;											//to notify when a direction change is required

	Light fireLight;										//the light encircling the player 

	void Start () {
		
		start = IntensityRangeA;							//assign all variable to the start state
		intensity = IntensityRangeA;
		end = IntensityRangeB;
		reverse = false;
		fireLight = GetComponent<Light> ();					//get the light component into fireLight
	}

	/// <summary>
	/// Intensity moves by 0.025 per frame between IntensityRangeA and IntensityRangeB, so A must be
	/// below B. With 1 and 2, each direction takes 40 frames.
	/// </summary>
	void Update () {

		if (reverse) {
			intensity += 0.025f;							//increase initial value from end value					
			if (intensity >= end)
				reverse = false;						//switch direction
		} else {
			intensity -= 0.025f;							//decrese intial value from end value
			if (intensity <= start)							// or start value
				reverse = true;							//switch direction when crossed
		}

		fireLight.intensity = intensity;					//assign the current intensity to the light
	}
}
