using UnityEngine;

public class CallBoss : MonoBehaviour {
	public GameObject bossArea;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnTriggerEnter  (Collider other)  {
		switch (other.tag) {


		case "Player":
			bossArea.SetActive (true);
			break;

		}
	}
}
