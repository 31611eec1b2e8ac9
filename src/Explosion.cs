using UnityEngine;
using UnityEngine.SceneManagement;

public class Explosion : MonoBehaviour {
	
	CameraController mainController;                 //CameraController to stop the camera following on explosion
	Animator fireAnim;								//animator component

	void Awake () {													//set values to default
		fireAnim = GetComponent <Animator> ();						//initialise animator component
		mainController = Camera.main.GetComponent <CameraController> ();		//assign main controller to camera controller
	}

	/// <summary>
	/// This is skipped once the ball has reached the finish. Disabling CameraController freezes the
	/// camera in place while the explosion plays.
	/// </summary>
	void OnTriggerEnter(Collider other) {
        if(!other.GetComponent <PlayerMovement> ().playerWin)
        {
            mainController.enabled = false;                         //Disable camera following and claculation of offset
            fireAnim.SetTrigger("Explosion");						//Trigger the Explosion animation
        }
	}
}
