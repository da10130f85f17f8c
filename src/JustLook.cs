using UnityEngine;

public class JustLook : MonoBehaviour {

	public GameObject c;
	
	// Use this for initialization
	void Start () {

		c = Camera.mainCamera.gameObject;		
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.LookAt(c.transform);
	}
}
