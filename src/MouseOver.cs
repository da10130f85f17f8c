/*
 * While the pointer rests on this object's collider, forwards a hover to the LobbyController on
 * lobbyControl, picking which method to call by the name string.
 */
using UnityEngine;

public class  MouseOver : MonoBehaviour {

	public GameObject lobbyControl;
	public string name;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Unity calls this every frame the pointer stays over the collider, so the chosen method
	/// repeats each frame.
	/// </summary>
	void OnMouseOver() {

		// Matching is exact and case-sensitive, and an unmatched name calls nothing.
		switch (name) {
		case "samurai":
			lobbyControl.GetComponent<LobbyController> ().mouseOverSamuraiMale ();
			break;

		case "spaceMan":
			lobbyControl.GetComponent<LobbyController> ().mouseOverSpaceMale ();
			break;

		case "pirateMan":
			lobbyControl.GetComponent<LobbyController> ().mouseOverPirateMale ();
			break;

		case "ninja":
			lobbyControl.GetComponent<LobbyController> ().mouseOverNinjaFemale ();
			break;

		case "spaceWoman":
			lobbyControl.GetComponent<LobbyController> ().mouseOverSpaceFemale ();
			break;

		case "pirateWoman":
			lobbyControl.GetComponent<LobbyController> ().mouseOverPirateFemale ();
			break;

		case "boy":
			lobbyControl.GetComponent<LobbyController> ().mouseOverPlayerMale ();
			break;

		case "girl":
			lobbyControl.GetComponent<LobbyController> ().mouseOverPlayerFemale ();
			break;


		}

	}
}
