/*
 * Slides the model between closedPoint and openPoint with iTween when a button activates or
 * deactivates the door. If the matching clip is assigned, it plays on this object's AudioSource.
 * Both moves use the same time and ease type.
 */
using UnityEngine;

public class JapaneseDoor : MonoBehaviour {

	public GameObject model;
	public GameObject closedPoint;
	public GameObject openPoint;
	public float time;
	public iTween.EaseType easeMode;
	
	/* SoundFX */
	public AudioClip openSoundFX;
	public AudioClip closeSoundFX;
	
	public void ActivatedByButton(){
		OpenDoors();
	}
	
	public void DeactivatedByButton(){
		CloseDoors();
	}
	
	public void OpenDoors ()
	{
		iTween.Stop(gameObject);
		// iTween moves from the model's current position, so a reversal partway through starts
		// from where the door is.
		iTween.MoveTo (model, iTween.Hash ("position", openPoint.transform.position, "time", time, "easetype", easeMode));
		if (openSoundFX) {
			audio.clip = openSoundFX;
			audio.Play ();
		} else {
			Debug.Log ("There is no SoundFX set up for this object - Name: " + name);	
		}
	}
	
	void CloseDoors(){
		iTween.Stop(gameObject);
		iTween.MoveTo (model, iTween.Hash ("position", closedPoint.transform.position, "time", time, "easetype", easeMode));
		
		if (closeSoundFX) {
			audio.clip = closeSoundFX;
			audio.Play ();		
		} else {
			Debug.Log ("There is no SoundFX set up for this object - Name: " + name);	
		}
	}
	
	void OnDrawGizmos(){
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(openPoint.transform.position, closedPoint.transform.position);
	}
}
