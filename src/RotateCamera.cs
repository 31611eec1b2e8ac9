using UnityEngine;
using UnityEngine.UI;
 
/// <summary>
/// Runs the level intro. Cam 0 turns until its yaw reaches 90, then cam 1 turns until 270, then Go!
/// is shown and control is handed over.
/// </summary>
public class RotateCamera : MonoBehaviour {

	public GameObject[] cam;						//2 cams (rotating and normal)
	public Image viewChangePanel;					//used to display fading effect
	public Text display;							//display the 3s count
    public Button pauseButton;
	float curAngle;									//angle of camera currently
	bool[] camBool;									//bool for checking which camera is enabled currently.
	bool go;										//go is where the game stars and we give control to the player from here.
	public bool canPlay;							//modified by all the levels
	float alpha;									//alpha of viewChange panel
	int count, startSize;							//count is for the delay and 

	void Awake () {
		cam [1].SetActive (false);					//set cam to inactice
        pauseButton.enabled = false;				//disable pause button
		count = 0;									//initalise the temp variables
		go = false;
		canPlay = false;
		alpha = 0f;
		camBool = new bool[2];
		curAngle = 0f;
		camBool [0] = true;
		camBool [1] = false;
		startSize = display.fontSize;
	}

	void Update () {

		if (camBool [0]) {											//if cam 0 is true, call the respective functions

			// Alpha grows by 0.0005 per frame and goes back to 0 when cam 1 takes over.
			CameraRotation (cam [0], 0, 90);
			FadeAlpha (alpha);

			alpha += 0.0005f;										//alpha continously increases till the if conditions are invoked. it basically lowers the default
		}														//alpha value till the value at which the array bool is invoked.
		else if (camBool [1]) {
			CameraRotation (cam [1], 1, 270);
			FadeAlpha (alpha);

			alpha += 0.0005f;
		}
		else {														//after the cam positions have been switched, destroy the existence of the viewchangepanel
			Destroy (viewChangePanel);								//allow control to  rollingball, assign interface elements
			display.fontSize++;
			display.text = "Go!";		
			go = true;
			count++;
		}

		// This is counted in frames. Go! stays for 76 frames, about 1.3 s at 60 fps, and grows by
		// one font point per frame.
		if (go && count > 75) {										//after 1s of the go is displayed, the message will be erased.
			display.fontSize = startSize;							//reset font size
            pauseButton.enabled = true;								//enable pause button
			canPlay = true;											//assign to true will enable player control
			display.text = string.Empty;							//erase go text
			// Destroys this object, which ends the intro. The pause button and canPlay are set
			// just before this.
			Destroy (gameObject);									//destroy the gameobject as it holds no more rortial need (Optimization)
		}
	}

	void CameraRotation(GameObject camera, int index, float maxAngle) {					//when maxAngle is reached, invoke the camBool array
		if (camBool[index]) {																//because bool will be true logically even after the second camera is activated
			// At 15 degrees per second, a 90 degree turn takes 6 s. eulerAngles.y lies between 0
			// and 360, so 270 can be reached.
			cam [index].transform.Rotate (new Vector3 (0f, 15f, 0f) * Time.deltaTime);		//so that we dont have to move through 3 camera states
			curAngle = cam [index].transform.rotation.eulerAngles.y;
			if (curAngle >= maxAngle) {
				camBool [index] = false;
				Destroy (cam [index]);							
				cam [1].SetActive (true);
				if (index != 1) {
					camBool [index + 1] = true;
					alpha = 0f;
				}
			}
		}
	}

	void FadeAlpha (float tempAlpha) {													//change TranspColor to now alpha
		viewChangePanel.color = new Color (0f, 0f, 0f, tempAlpha);
	}
}
