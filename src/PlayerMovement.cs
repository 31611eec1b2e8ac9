using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public bool playerAlive, playerWin;         //notifie when player does win or dies
    public bool canPlay;                        //to freeze game in the beginning

    Rigidbody rb;                           //rigidbody of the player
    int curScene;                           //current scene count

    PlayerAudioManager playerAudioManager;  //playeraudiomanager object to disable and enable audio on win

    /// <summary>
    /// Because this is static, it is shared and outlives scene loads. Start resets it for each
    /// level.
    /// </summary>
    public static bool isfinished;          //notifies when the game is over
    public int speed;                       //speed of the rollingball

    public Text displayText;                //gameover text to be displayed
    public RotateCamera rotateCamera;       //referene to the RotateCamera script

    void Awake()
    {
        playerAlive = true;                 //all variable set to default

        playerWin = false;
    }

    void Start()
    {
        canPlay = false;                    //effectively freezes the game
        curScene = SceneManager.GetActiveScene().buildIndex;    //getting current scene
        isfinished = false;                                     //notifies finish
        rb = GetComponent<Rigidbody>();                         //gets rigidbody component
        displayText.text = string.Empty;                        //erase gameof message
        playerAudioManager = GetComponent<PlayerAudioManager>();//get playeraudiomanager component
    }

    void FixedUpdate()
    {
        // Control begins only once RotateCamera has finished its intro.
        canPlay = rotateCamera.canPlay;                         //Notified by the rotatecamera script

        if (canPlay)                                            //if is can play
            GetMoveInput();                                     //call getmoveinput
    }

    /// <summary>
    /// Falling to a y of -1 or below counts as game over, which matches CameraController's cut-off.
    /// </summary>
    void Update()
    {
        if (transform.position.y <= -1f && playerWin == false)  //gameover 
        {
            displayText.text = "Game Over!";                    //change display to Game Over!
            playerAudioManager.DisableSound();                  //disable player audio
        }
        else if (isfinished)
        {
            displayText.text = "You W i n!";                           //change display to win
            // This is written every frame while finished. The build index after this level becomes
            // the one LoadLevel starts.
            PlayerPrefs.SetInt("HighestLevel", curScene + 1);         //set highest level playerpref to current scene + 1
            playerAudioManager.DisableSound();                          //and disable player audio
        }
    }

    void GetMoveInput()
    {
        float moveHorizontal = Input.acceleration.x;                            //getting aceleration  to determine direction of movement
        float moveVertical = Input.acceleration.y;                              //the accelerometers are always active

        Vector3 movement = new Vector3(moveHorizontal, 0f, moveVertical);       //set movement direction

        // Inside FixedUpdate, Time.deltaTime is the fixed step. With speed 10, tilt 0.5 and a 0.02
        // s step, the force is 10 × 0.5 × 0.02 × 100 = 10.
        rb.AddForce(speed * movement * Time.deltaTime * 100);                   //assign x and y Value added to w make forcee
    }
}
