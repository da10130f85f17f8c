/*
 * A trigger volume that records its checkpoint as the player's LifeManager spawPoint1 when the
 * Player enters.
 */
using UnityEngine;
using System.Collections;

public class SetRespawn : MonoBehaviour 
{
	public GameObject checkPoint;
	public GameObject player;
	// Use this for initialization
	IEnumerator Start () 
	{
		// The player is found by tag 0.1 seconds after start, replacing any value set in the
		// Inspector.
		yield return new WaitForSeconds(0.1f);
		player = GameObject.FindGameObjectWithTag("Player");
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
			player.gameObject.GetComponent<LifeManager>().spawPoint1=checkPoint;
			break;
		}
	}
}
