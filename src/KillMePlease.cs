using UnityEngine;
using System.Collections;

public class  KillMePlease : MonoBehaviour {

	public float time = 5;

	public bool needToDie = true;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds (time);
		if (needToDie){
			Destroy (this.gameObject);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
