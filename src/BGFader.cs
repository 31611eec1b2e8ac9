using UnityEngine;
using UnityEngine.UI;

public class BGFader : MonoBehaviour
{
    public Image img1;

    private float alpha;
    private bool reverse;

    void Start ()
    {
        // GetComponent on an Image returns that same Image.
        img1 = img1.GetComponent<Image>();									//getting image into variable
        alpha = 1f;														//assigning alpha value
        reverse = false;
    }

    /// <summary>
    /// Alpha moves by 0.0025 per frame, so a fade from 1 to 0 takes 400 frames, about 6.7 s at 60
    /// fps.
    /// </summary>
    void Update ()															//used in non physics updation, graphics
    {
        if (reverse) {
            alpha += 0.0025f;												//if reverse = true, increase alpha until it is 1
            if (alpha >= 1.0f)
            {
                reverse = false;
            }
        } else {															//else decrease alpha until it is 0 and then increase again
            alpha -= 0.0025f;
            if (alpha <= 0.0f)
            {
                reverse = true;
            }
        }

        img1.color = new Color(img1.color.r, img1.color.g, img1.color.b, alpha);    //set the color alpha to new color and set it to the image
    }
}
