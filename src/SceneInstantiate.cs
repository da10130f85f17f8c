using UnityEngine;

public class SceneInstantiate : MonoBehaviour {
	public GameObject[] objetos;

	// Use this for initialization
	void Start () {
		for (int a = 0; a < objetos.Length; a++) {
			Instantiate (objetos[a], new Vector3(150, -150, 150), objetos[a].transform.rotation);
		}
	}

	void Awake () {

	}	
	
	// Update is called once per frame
	void Update () {
	
	}
}
