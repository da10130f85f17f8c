using UnityEngine;

public class SoundManager : MonoBehaviour {

	public bool high;

	public bool ligado = true;


	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	// Update is called once per frame
	void Update () {
	}

	public void ligaSom(){
		ligado = true;
		AudioListener.pause = false;
		AudioListener.volume = 1;
	}

	public void desligaSom(){
		ligado = false;
		AudioListener.pause = true;
		AudioListener.volume = 0;
	}
}
