using UnityEngine;
using UnityEngine.UI;

public class FinishScript : MonoBehaviour {

	public Text displayText;									//display text
	public Canvas HUD;											//HUD to manipulate for hole and finish
	public PlayerMovement playerMovement;						//Reference to player movement
	public ScoreManager scoreManager;							//Reference to score manager to calculate score
    public GameObject system, outsideSystem;                    //respective particle objects to be destroyed after the end

	Animator anim;												//respective animation components
	ParticleSystem[] ps;										

	void Awake () {
		ps = GetComponentsInChildren <ParticleSystem> ();		//getting particle system components
		anim = HUD.GetComponent<Animator> ();					//initialising into the respective variables
	}

	void OnTriggerEnter(Collider other){

		// The static isfinished flag makes this fire only once per level, and a dead ball cannot
		// finish.
		if (other.gameObject.CompareTag ("Player") && playerMovement.playerAlive && !PlayerMovement.isfinished) {	//check is is the player

            // This is set first so that HoleScript and Explosion ignore the ball from here on.
            playerMovement.playerWin = true;

            for (int i = 0; i < ps.Length; i++)			//play all particle systems for the celebration effect
		        ps[i].Play();

            PlayerMovement.isfinished = true;			//notify playerMovement about finish
		    anim.SetTrigger ("Win");					//animate win

		    scoreManager.GenerateScore ();				//call generate score

            // The 2 s delay lets the celebration particles play out before their objects are
            // removed.
            Destroy(system, 2f);                        //Destroy particle systems 2s after it has played
            Destroy(outsideSystem, 2f);                 //Delay is there for giving enough time to play
		}
	}
}
