using UnityEngine;

public class RotateObject : MonoBehaviour {
public bool isBasket;
	public float rotateSpeed = 25f;


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (isBasket == false) {
			gameObject.transform.Rotate (new Vector3(0, 0, rotateSpeed) * Time.deltaTime);
		} else {
			gameObject.transform.Rotate (new Vector3(0, rotateSpeed, 0) * Time.deltaTime);

		}
	}
}
