using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Builds the score at the end of a level and adds it to the saved Points total. It also keeps the
/// best star count for each level, keyed by build index.
/// </summary>
public class ScoreManager : MonoBehaviour {

    bool firstTime, specialBall;
    int curLevel;
    int totalTime, totalScore, timerScore, firstTimeScore, specialBallScore, coinScore;
    int totalCoins, noOfDash, dashCount;
    int curStars, prevStars;

    public Timer timer;
    public Text timerText, firstTimeText, specialBallText, scoreText, dashText, smallDashText, coinText;
    public Text timerScoreText, firstTimeScoreText, specialBallScoreText, totalScoreText, coinScoreText;
    public GameObject star1, star2, star3;

    void Start () {
        totalScore = timerScore = specialBallScore = coinScore = 0;
        firstTime = specialBall = false;                                        //initialize all variables to 0, false as required
        noOfDash = 11;
        totalCoins = 0; coinScore = 0;
        curStars = 0; prevStars = 0;

        curLevel = SceneManager.GetActiveScene().buildIndex;                    //get current level

        // These are the stars saved before this run. A value of 0 means none have been saved yet.
        if (PlayerPrefs.HasKey("" + curLevel))
        {
            prevStars = PlayerPrefs.GetInt("" + curLevel);
        }

        // Only a level with no stars saved has never been finished, so a replay gets no bonus.
        if (prevStars == 0)                                                     //check if he has played the level first time
        {
            firstTime = true;                                                   //if he has, enable firsttime bonus
            firstTimeScore = 5000;                                              //add score
        }
    }

    public void CoinCollect()
    {
        //When a coin is reported, add one to count
        totalCoins += 1;
    }

    public void GenerateScore()
    {
        // A missing key reads as 0, which gives the 5000 bonus. Ball 6 gets no bonus. Values
        // outside 0 to 6 set specialBall but leave the bonus at 0.
        int currentBall = PlayerPrefs.GetInt("CurrentBall");                    //get current ball from playerprefs

        if (currentBall != 6)                                                   //if not normal ball, special ball is true and add ball bonus
        {
            specialBall = true;

            if (currentBall == 0)
            {
                specialBallScore = 5000;
            }
            else if (currentBall == 1)
            {
                specialBallScore = 7500;
            }
            else if (currentBall == 2)
            {
                specialBallScore = 10000;
            }
            else if (currentBall == 3)
            {
                specialBallScore = 12500;
            }
            else if (currentBall == 4)
            {
                specialBallScore = 15000;
            }
            else if (currentBall == 5)
            {
                specialBallScore = 30000;
            }
        }

        totalTime = (int)timer.GetTotalTime();                                  //get total time spent playing the level
        // A time of 60 s gives (150 - 60) × 50 = 4500. Past 150 s the value turns negative and
        // lowers the total.
        timerScore = (150 - totalTime) * 50;                                    //calculate timerscore

        totalScore += timerScore;                                               //add to total

        if (firstTime)                                                          //if user has played the game 1st time, score accumulated
            totalScore += firstTimeScore;                                       //above is accumulated to the total

        if (specialBall)                                                        //if special ball, acc spec ball bonus
            totalScore += specialBallScore;

        if (totalCoins != 0)                                                    //if user has collected coins, acc coin bonus
        {
            // Coins count toward the total on every level, but their line is shown only above
            // level 12.
            coinScore = totalCoins * 5000;
        }
        totalScore += coinScore;                                               

        if (PlayerPrefs.HasKey("Points"))                                       //get old no. of points from ppref, if it exists
        {
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + totalScore);  //add old score to total score and save the new value
        }
        else                                                                    //if it does not,
            PlayerPrefs.SetInt("Points", totalScore);                           //save score as ppref

        // For example, 4500 for time, 5000 for first time, 7500 for the ball and 10000 for two
        // coins make 27000, which earns three stars.
        if (totalScore > 25000)                                                 //calculate score no. of stars for current score
        {
            curStars = 3;
        }
        else if (totalScore > 10000 && totalScore <= 25000)
        {
            curStars = 2;
        }
        else
            curStars = 1;

        // A stored rating is only ever raised, never lowered.
        if (prevStars != 0)                                                     //if prev star is not 0, check if current stars is less
        {                                                                       //than the previous one and do not save. else save
            if (curStars > prevStars)
            {
                PlayerPrefs.SetInt("" + curLevel, curStars);
            }
        }

        if (prevStars == 0)                                                     //save number of stars in player prefs as level name = no of stars
        {
            PlayerPrefs.SetInt("" + curLevel, curStars);
        }

        // Panel timeline: SCORE at 2 s, timer at 3 s, first time at 4 s, ball at 5 s, coins at 6 s
        // above level 12, then the total and stars.
        Invoke("ScoreText", 2f);                                                //start displaying score panel after 2s

        // Lines whose bonus did not apply show 0.
        StartCoroutine(DisplayScore("Timer", timerText, timerScoreText, timerScore, 3f));               //display all score components text after delay time
        StartCoroutine(DisplayScore("First Time", firstTimeText, firstTimeScoreText, firstTimeScore, 4f));
        StartCoroutine(DisplayScore("Special\nBall Bonus", specialBallText, specialBallScoreText, specialBallScore, 5f));

        if(curLevel <= 12)                                                                              //coin bonus only for levels above 12
            StartCoroutine(Star(6f));
        else
        {
            StartCoroutine(DisplayScore("Coin\nBonus x" + totalCoins, coinText, coinScoreText, coinScore, 6f));             //display coinbonus for specific level
            StartCoroutine(Star(7f));
        }
    }

    IEnumerator Star(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Dash finishes its 11 ticks at 3.65 s, well before this starts, so the shared
        // counter is never used by both loops at once.
        InvokeRepeating("SmallDash", 0.15f, 0.15f);                                                     //display score text with dash effect
        StartCoroutine(DisplayStar());                                                                  //display stars and total score
    }

    /// <summary>
    /// Each star appears 0.5 s after the one before it.
    /// </summary>
    IEnumerator DisplayStar()
    {
        yield return new WaitForSeconds(0.5f);                                                          //display total score
        totalScoreText.text = "" + totalScore;

        if (curStars == 3)                                                                              //display stars after required amount of time
        {
            yield return new WaitForSeconds(0.5f);
            star1.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            star2.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            star3.SetActive(true);
        }
        else if (curStars == 2)
        {
            yield return new WaitForSeconds(0.5f);
            star1.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            star2.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            star1.SetActive(true);
        }
    }

    IEnumerator DisplayScore(string name, Text nameText, Text scoreText, int score, float delay)
    {
        yield return new WaitForSeconds(delay);                 //displlay score katergory text and category score after delay(main entry point)
        nameText.text = name;
        yield return new WaitForSeconds(0.5f);
        scoreText.text = "" + score;
    }

    void ScoreText()                                            //start the animation of dashes
    {
        scoreText.text = "SCORE";
        dashCount = 0;
        InvokeRepeating("Dash", 0.15f, 0.15f);
    }

    void Dash()                                                 //dash effect for the score title displayed after delay
    {
        dashCount++;                                            //use a temporary count and match up to noofdash variable
        // After 11 ticks dashCount equals noOfDash. CancelInvoke with no name stops every pending
        // Invoke on this component, including the other dash loop.
        if (dashCount == noOfDash)                              //if true, equal, invoke canceled
        {
            CancelInvoke();
            dashCount = 0;
        }

        dashText.text = dashText.text + "-";                    //concatenate dash to text, effect immediate but it appears delayed because 2 dashes
    }                                                           //are a little seperated

    void SmallDash()
    {
        dashCount++;
        if (dashCount == noOfDash)
        {
            CancelInvoke();
            dashCount = 0;
        }

        smallDashText.text = smallDashText.text + "-";          //same as above
    }
}
