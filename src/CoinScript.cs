using UnityEngine;

public class CoinScript : MonoBehaviour {

    public AudioSource coinSound;           //SOund to be played
    public ScoreManager scoreManager;       //ScoreManager script to add coin to score

    /// <summary>
    /// Sits on the ball and reacts to the coins it touches. Deactivating a coin keeps it from being
    /// counted twice.
    /// </summary>
    void OnTriggerEnter(Collider other)     //Called when object enters its trigger
    {
        if (other.gameObject.CompareTag("Coin"))        //if it is a coin
        {
            coinSound.Play();                           //Play the coin sound
            scoreManager.CoinCollect();                 //Notify ScoreManager of the coin
            other.gameObject.SetActive(false);          //Disable the coin
        }
    }
}
