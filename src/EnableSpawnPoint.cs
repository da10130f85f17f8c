/*
 * Arms an enemy wave when the player enters this trigger. It activates the linked spawn point
 * object and, if withLocks is set, the four lock objects. The spawn point later calls
 * unlockBlocks, which removes the locks and this trigger.
 */
using UnityEngine;

public class EnableSpawnPoint : MonoBehaviour {
	public GameObject trigger;
	public bool withLocks;
	public GameObject Lock1;
	public GameObject Lock2;
	public GameObject Lock3;
	public GameObject Lock4;
	public int qtdEnemy;

	// Use this for initialization
	void Start () {
		// Lets SpawnPoint call unlockBlocks on this object when its enemy count reaches zero.
		trigger.GetComponent<SpawnPoint>().fatherTrigger=gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		switch (other.tag) {
		case "Player":
			trigger.SetActive (true);
			if (withLocks) {
				Lock1.SetActive (true);
				Lock2.SetActive (true);
				Lock3.SetActive (true);
				Lock4.SetActive (true);
			}
			break;
		}
	}

	public void unlockBlocks(){
		if (withLocks) {
			Lock1.SetActive (false);
			Lock2.SetActive (false);
			Lock3.SetActive (false);
			Lock4.SetActive (false);
			Destroy (Lock1.gameObject);
			Destroy (Lock2.gameObject);
			Destroy (Lock3.gameObject);
			Destroy (Lock4.gameObject);
		}


		Destroy (gameObject);
	}
}
