using UnityEngine;

public class FacePlayerAndJump : MonoBehaviour {
	public GameObject player;
	
	// Use this for initialization
	void Start () {
		player=GameObject.FindGameObjectWithTag("Player");
		transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
		rigidbody.AddForce(Vector3.up*500);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
