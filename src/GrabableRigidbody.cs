using UnityEngine;

public class GrabableRigidbody : MonoBehaviour {

	public bool grabed = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter() {
	
		if (grabed) {
			SendMessageUpwards ("BoxCollided");
		}
	}
}
