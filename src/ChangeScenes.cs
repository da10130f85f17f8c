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
		
		
		string temp = nextScene;
		async =Application.LoadLevelAsync (temp);

		while (!async.isDone) {

			float tempPos = (async.progress * 5.26f) / 1;
			
			tempPos = 5.46f - tempPos;
			
			yield return new WaitForSeconds(2);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
