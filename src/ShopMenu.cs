/*
 * Stores ownership of seven balls and the selected ball in PlayerPrefs and reflects them in the
 * shop UI. On first run, Awake marks only ball 6 as owned and selects it. It then labels every
 * owned ball "Purchased" and highlights the selected one. Purchase acts on the index set by
 * SetIndex, which starts at 0. It either buys an unowned ball with points or, for an owned ball,
 * moves the selection to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour
{
    public Animator notificationAni;
    public Text notifyText;
    public Text[] ballText;

    public GameObject[] panelToBeSelected;
    /// <summary>
    /// Slot that Purchase acts on; stays 0 until SetIndex is called.
    /// </summary>
    private int index;

    private void Awake()
    {
        // Only Ball0 is tested, so any other missing Ball key later reads as 0 (unowned) through
        // the GetInt default.
        if(!PlayerPrefs.HasKey("Ball0"))
        {
            PlayerPrefs.SetInt("Ball0",0);
            PlayerPrefs.SetInt("Ball1",0);
            PlayerPrefs.SetInt("Ball2",0);
            PlayerPrefs.SetInt("Ball3",0);
            PlayerPrefs.SetInt("Ball4",0);
            PlayerPrefs.SetInt("Ball5",0);
            PlayerPrefs.SetInt("Ball6",1);

            PlayerPrefs.SetInt("CurrentBall",6);
            Debug.Log(PlayerPrefs.GetInt("CurrentBall"));
        }

        int[] ballArr = new int[7];

        int current = PlayerPrefs.GetInt("CurrentBall");

        // ballText and panelToBeSelected need at least seven entries here, or indexing throws.
        for (int i = 0; i < 7; i++)
        {
            ballArr[i] = PlayerPrefs.GetInt("Ball" + i);

            if(ballArr[i] == 1)
            {
             ballText[i].text = "Purchased";
            }
        }

        // Runs after the loop so the selected ball's "Purchased" label is replaced by "Selected".
        ballText[current].text = "Selected";
        panelToBeSelected[current].GetComponent<Image>().color = new Color(0.874f,0.78f,0.38f,0.76f);
    }


    public void Purchase(int amount)
    {
        // A flag of 1 means the ball is owned, so it is selected instead of bought.
        if (PlayerPrefs.GetInt("Ball" + index) != 1)
        {

            int points = PlayerPrefs.GetInt("Points");

            // Holding exactly the price is enough. With 100 points, a price of 100 leaves 0 and a
            // price of 101 is refused.
            if (points >= amount)
            {
                points -= amount;
                notifyText.color = new Color(1f, 0.89f, 0f, 1f);
                notificationAni.SetTrigger("Notify");
                notifyText.text = "New Special Ball Unlocked";
                PlayerPrefs.SetInt("Points", points);

                PlayerPrefs.SetInt("Ball" + index, 1);
                ballText[index].text = "Purchased";
            }
            else
            {
                notifyText.color = new Color(1f, 0f, 0f, 1f);
                notificationAni.SetTrigger("Notify");
                notifyText.text = "Not Enough Money";
            }
        }
        else
        {
            panelToBeSelected[PlayerPrefs.GetInt("CurrentBall")].GetComponent<Image>().color = new Color(1f,1f,1f,0.153f);
            ballText[PlayerPrefs.GetInt("CurrentBall")].text = "Purchased";
            ballText[index].text = "Selected";
            PlayerPrefs.SetInt("CurrentBall", index);
            panelToBeSelected[index].GetComponent<Image>().color = new Color(0.874f,0.78f,0.38f,0.76f);
        }

    }

    private void DebugPoints()
    {
       
        Debug.Log(PlayerPrefs.GetInt("Ball0"));
        Debug.Log(PlayerPrefs.GetInt("Ball1"));
        Debug.Log(PlayerPrefs.GetInt("Ball2"));
        Debug.Log(PlayerPrefs.GetInt("Ball3"));
        Debug.Log(PlayerPrefs.GetInt("Ball4"));
        Debug.Log(PlayerPrefs.GetInt("Ball5"));
        Debug.Log(PlayerPrefs.GetInt("Ball6"));
        Debug.Log(PlayerPrefs.GetInt("CurrentBall"));
        Debug.Log(PlayerPrefs.GetInt("Points"));
            

    }

    public void SetIndex(int x)
    {
        index = x;
    }
}
