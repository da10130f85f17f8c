/*
 * Reacts when a Player-tagged collider enters the trigger by reading item flags from that object's
 * LifeManager. Outside the space chapter, and when this is not the pirate door, it shows the
 * compass and map objects for whichever of them the player holds.
 */
using UnityEngine;


public class GetItem : MonoBehaviour {
	public bool spaceChapter;

	public bool isThisDoorPirate;
	public bool isThisCanonPirate;

	public GameObject doorSpace;
	public GameObject doorPirate;

	public GameObject compass;
	public GameObject map;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter (Collider other)  {
		switch (other.tag) {

		case "Player":

			if (spaceChapter == true) {
				// The entering Player object must carry a LifeManager; each check fetches it
				// again.
				if (other.gameObject.GetComponent<LifeManager> () .gotCard == true) {
				}
			} else {
				if (isThisDoorPirate == true) {
					if (other.gameObject.GetComponent<LifeManager> () .gotKey == true) {
					}
				}
				else {
				// Compass and map are checked independently, so either, both or neither may be
				// shown.
				if (other.gameObject.GetComponent<LifeManager>() .gotCompass == true) {
					compass.gameObject.SetActive (true);
				}
				if (other.gameObject.GetComponent<LifeManager>() .gotMap == true) {
					map.gameObject.SetActive (true);
				}
				}
				if (isThisCanonPirate == true) {
				if (other.gameObject.GetComponent<LifeManager> () .gotBombAmmo == true) {
				}
				}
			}
			break;

		}
	}
}
