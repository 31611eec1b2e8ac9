/*
 * Switches the menu between its start view and the level list by firing matching triggers on this
 * object's animator and on three others.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

	Animator anim;
	Animator animCave;
	Animator animLabyrinth;
	Animator animLevel;

	public GameObject caveText;
	public GameObject labyrinthText;
	public GameObject levelMenu;

	void Awake() {
		anim = GetComponent <Animator> ();
		animCave = caveText.GetComponent <Animator> ();
		animLabyrinth = labyrinthText.GetComponent <Animator> ();
		animLevel = levelMenu.GetComponent<Animator> ();
	}

	public void LevelMenu() {
		anim.SetTrigger ("Shrink");

		animCave.SetTrigger ("Reverse");
		animLabyrinth.SetTrigger ("Reverse");
		animLevel.SetTrigger ("LevelMenuTrigger");
	}

	public void Back() {
		anim.SetTrigger ("StartMenu");

		animCave.SetTrigger ("AppNameTrigger");
		animLabyrinth.SetTrigger ("AppName1");
		animLevel.SetTrigger ("Reverse");
		// "Reset" is set true here and never cleared in this class.
		animLevel.SetBool ("Reset", true);
	}
}
