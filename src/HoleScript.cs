using UnityEngine;

/// <summary>
/// Sits on the ball. It reads PlayerMovement from its own object and reacts to colliders tagged
/// Hole.
/// </summary>
public class HoleScript : MonoBehaviour
{
    public Canvas HUD;                                                          //notifies to end the game

    Animator anim;                                                              //animation component
    public GameObject fire;                                                     //fire on the player's surface
	public GameObject explosionGameobject;										//player explosion prefab for holes
	public AudioSource explosionAudio;                                          //explosion audio for holes
	public AudioSource fireSound;                                               //fire audio for holes

    Collider col;                                                               //respective components for the holes
    MeshRenderer meshRenderer;
    PlayerMovement playerMovement;

    void Awake()
    {
        anim = HUD.GetComponent<Animator>();                                   //setting variables
        col = GetComponent<Collider>();
        meshRenderer = GetComponent<MeshRenderer>();
        playerMovement = GetComponent<PlayerMovement>();
    }
	
	void OnTriggerEnter(Collider other)														//when gameover
	{
		if (other.gameObject.CompareTag ("Hole")) {										    //if hole, then

            playerMovement.playerAlive = false;                                             //call gameover when collided

            // A ball that has already reached the finish is not destroyed by a hole.
            if(!playerMovement.playerWin)
            {
                playerMovement.playerAlive = false;                                         //assign variable
                // With speed at zero, the tilt force in PlayerMovement is also zero.
                playerMovement.speed = 0;                                                   //assign speed
                fire.SetActive(true);                                                       //ativate fire on the player
                fireSound.enabled = true;                                                   //start fire sound started
                // The 1 s delay lets the fire effect and its sound play on the ball before the
                // explosion.
                Invoke("DestroyPlayer", 1f);                                                //call gameover method after delay
            }
		}
    }

    /// <summary>
    /// Hides the ball and turns its collider into a trigger so it stops colliding physically. It
    /// then spawns the explosion at the ball's last position.
    /// </summary>
    void DestroyPlayer()
    {
		explosionAudio.Play ();                                                              //play explosion audio
        meshRenderer.enabled = false;                                                       //switch of player visibility
        col.isTrigger = true;                                                               //enable the player gameObject trigger feature
        anim.SetTrigger("GameOver");
		Instantiate(explosionGameobject, transform.position, Quaternion.identity);			//instantiate explosion at pos of ball
        Destroy(transform.parent);                                                          //parent object is deleted 
        fire.SetActive(false);                                                              //deactivate fire and audio
        fireSound.enabled = false;
    }
}
