/*
 * Reloads the current level on any frame where a touch is on screen.
 */
using UnityEngine;

public class TouchReset : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.touches.Length>0)
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
