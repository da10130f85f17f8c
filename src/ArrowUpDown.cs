/*
 * Bobs the object endlessly. up and down each move it 0.5 units over 0.5 seconds, ignoring time
 * scale, and each names the other as its completion callback, so once started they alternate
 * forever.
 */
using UnityEngine;

public class ArrowUpDown : MonoBehaviour {
	public bool isTargetItem;

	// Use this for initialization
	void Start () {

	
	// Only target items start bobbing on their own; others stay still unless up is called from
	// outside.
	if (isTargetItem == true) {

			up ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void up () {
		
		iTween.MoveTo (gameObject, iTween.Hash ("y", (transform.position.y + 0.5f), "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "down", "ignoretimescale", true));
	}
	public void down () {
		
		iTween.MoveTo (gameObject, iTween.Hash ("y", (transform.position.y - 0.5f), "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "up", "ignoretimescale", true));
	}
}
