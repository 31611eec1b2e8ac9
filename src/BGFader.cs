using UnityEngine;
using UnityEngine.UI;

public class BGFader : MonoBehaviour
{
    public Image img1;

    private float alpha1;
    private bool reverse;

    void Start ()
    {
        // GetComponent on an Image returns that same Image.
        img1 = img1.GetComponent<Image>();									//getting image into variable
        alpha1 = 1f;														//assigning alpha value
        reverse = false;
    }

    /// <summary>
    /// Alpha moves by 0.0025 per frame, so a fade from 1 to 0 takes 400 frames, about 6.7 s at 60
    /// fps.
    /// </summary>
    void Update ()															//used in non physics updation, graphics
    {
        if (reverse) {
            alpha1 += 0.0025f;												//if reverse = true, increase alpha until it is 1
            if (alpha1 >= 1.0f)
            {
                reverse = false;
            }
        } else {															//else decrease alpha until it is 0 and then increase again
            alpha1 -= 0.0025f;
            if (alpha1 <= 0.0f)
            {
                reverse = true;
            }
        }

        Color color1 = new Color(img1.color.r, img1.color.g, img1.color.b, alpha1);    //set the color alpha to new color and set it to the image
        img1.color = color1;
    }
}
