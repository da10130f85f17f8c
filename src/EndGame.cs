using UnityEngine;

public class EndGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void endGame() {
		 
	}

	void OnTriggerEnter(Collider other) {
		switch (other.gameObject.tag) {

		case "Player":
			other.gameObject.GetComponent<LifeManager> ().callWinScore ();
			break;

		}
	}
}
