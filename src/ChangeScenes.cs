using UnityEngine;
using System.Collections;

public class ChangeScenes : MonoBehaviour {
	public string nextScene;
public Camera main2;
		AsyncOperation async ;

	// Use this for initialization
	IEnumerator Start () {

		Time.timeScale = 1;
		
		yield return new WaitForSeconds (0.5f);
		
		
		async =Application.LoadLevelAsync (nextScene);

		while (!async.isDone) {

			yield return new WaitForSeconds(2);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
