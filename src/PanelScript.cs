using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelScript : MonoBehaviour {

	public void Home () {											//called when home is pressed

		TimeScaleCheck ();											//if timescale = 0 then t = 1
	
		SceneManager.LoadScene ("Main");							//load main scene
	}

	public void Restart () {										//similarly with the restart button
		
        TimeScaleCheck ();

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);						
	}

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=in.co.yahoo.selterix.labyrinthextreme3d");                           //load rate the application page in play store
    }

    /// <summary>
    /// LoadLevel then picks the next level from HighestLevel.
    /// </summary>
    public void Next () {                                       //this method is used in Level Complete panel
		SceneManager.LoadScene ("LoadingScreen");			//load next level, which is chosen in the LoadLevel script
	}

	/// <summary>
	/// Time.timeScale is global and survives scene loads, so a pause left at 0 would freeze the
	/// newly loaded scene.
	/// </summary>
	void TimeScaleCheck() {	//used to check if the timscale is 0 before restart occurs cause it may cause a bug if not reset;

		if (Time.timeScale == 0f)
			Time.timeScale = 1f;
	}
}
