/*
 * Pulses the object's alpha between 1 and 0, one second each way. fadeOn and fadeOff chain to each
 * other until fadeEnd breaks the loop.
 */
using UnityEngine;

public class FadeArrowInterface : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void fadeOn () {
		gameObject.renderer.enabled = true;
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 1, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "fadeOff"));

	}
	public void fadeOff () {
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "fadeOn"));

	}
	public void fadeEnd () {
		// Stopping the tweens first keeps a pending callback from showing the renderer again.
		iTween.Stop (gameObject);
		gameObject.renderer.enabled = false;
	}
}
