/*
 * Switches between a start screen and a shop panel by firing Animator triggers on this button, two
 * title texts and the shop panel. Awake caches the four Animators, so ShopMenu and Back only work
 * after it has run.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour
{
    Animator anim;
    public GameObject shopMenu;
    public GameObject caveText;
    Animator animCave;
    public GameObject labyrinthText;
    Animator animLabyrinth;
    Animator animShop;
    public Points points;

    void Awake()
    {
        anim = GetComponent<Animator>();
        animCave = caveText.GetComponent<Animator>();
        animLabyrinth = labyrinthText.GetComponent<Animator>();
        // All three assigned objects need an Animator, or ShopMenu and Back throw.
        animShop = shopMenu.GetComponent<Animator>();
    }

    public void ShopMenu()
    {
        anim.SetTrigger("Shrink");
        animCave.SetTrigger("Reverse");
        animLabyrinth.SetTrigger("Reverse");
        animShop.SetTrigger("LevelMenuTrigger");
    }

    public void Back()
    {
        // Points are redrawn before the start screen animates back in.
        points.DisplayPoints();
        anim.SetTrigger("StartMenu");
        animCave.SetTrigger("AppNameTrigger");
        animLabyrinth.SetTrigger("AppName1");
        animShop.SetTrigger("Reverse");
        // Nothing in this class sets Reset back to false.
        animShop.SetBool("Reset", true);
    }
}
