/*
 * Shows the total points that ScoreManager saves in this object's Text, or 0 when none are saved.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class Points : MonoBehaviour {

    Text displayPoints;

	/// <summary>
	/// Awake sets the text before the first frame.
	/// </summary>
	void Awake () {
        DisplayPoints();
	}

    public void DisplayPoints(){
        displayPoints = GetComponent<Text>();                   //text component

        if (PlayerPrefs.HasKey("Points"))
            displayPoints.text = "" + PlayerPrefs.GetInt("Points");             //displays total points
        else
            displayPoints.text = "" + 0;

    }
}
