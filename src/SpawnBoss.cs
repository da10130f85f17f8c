/*
 * A one-shot Player trigger that activates the boss camera and starts a boss sequence chosen by
 * scene: 1 samurai, 2 space, 3 pirate.
 */
using UnityEngine;

public class SpawnBoss : MonoBehaviour 
{
	public Camera cameraBoss;
	public int scene;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag)
		{
		case "Player":
			cameraBoss.gameObject.SetActive(true);
			if(scene==1)
			{
				cameraBoss.GetComponent<CameraBossOn>().goCameraSamurai();	
			}
			else if(scene==2)
			{
				cameraBoss.GetComponent<CameraBossOn>().goCameraSpace();	
			}
			else if(scene==3)
			{
				cameraBoss.GetComponent<CameraBossOn>().goCameraPirate();	
			}		
			// Destroying the trigger keeps the sequence from starting twice.
			Destroy(gameObject);
			break;
		}
	}
}
