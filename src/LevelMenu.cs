/*
 * Marks level buttons with star sprites from the star counts saved under scene-index keys, and
 * starts a chosen level by passing its scene index through the "LevelSelect" preference, which
 * LoadLevel reads and deletes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelMenu : MonoBehaviour
{
    public Sprite star;
    public Image[] levelButtonsImage;
    int[] levelStars;

    private void Awake()
    {
        levelStars = new int[2];

        for (int i = 0; i <= 1; i++)
        {
            if (PlayerPrefs.HasKey("" + (i + 2)))
                levelStars[i] = PlayerPrefs.GetInt("" + (i + 2));
            else
                levelStars[i] = 0;
        }

        for (int i = 0; i <= 1; i++)
        {
            // Key "2" fills images 0 to 2 and key "3" fills images 3 to 5, so a count of 2 under
            // key "3" sets images 3 and 4.
            for (int j = 0; j < levelStars[i]; j++)
            {
                levelButtonsImage[j + 3*i].sprite = star;
            }
        }
    }

    public void LevelButton(Text text)
    {
        int levelToBeLoaded;
        levelToBeLoaded = int.Parse(text.text);
        // Button text "1" becomes scene index 2.
        levelToBeLoaded += 1;
        PlayerPrefs.SetInt("LevelSelect", levelToBeLoaded);
        SceneManager.LoadScene(1);
    }
}
