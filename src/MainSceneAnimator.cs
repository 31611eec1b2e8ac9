/*
 * Fires one start trigger on each of four animators when the scene begins.
 */
using UnityEngine;

public class MainSceneAnimator : MonoBehaviour {

	public Animator menu, appName, appName1, fireSupport;

	void Start () {
		menu.SetTrigger ("StartMenu");
		appName.SetTrigger ("AppNameTrigger");
		appName1.SetTrigger ("AppName1");
		fireSupport.SetTrigger ("FireSupport");
	}
}
