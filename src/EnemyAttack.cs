/*
 * Turns the player's presence in this trigger into timed EnemyController calls. Entering schedules
 * an attack after secWaitToAtk; leaving calls idleTime and schedules a run after secWaitToRun.
 * With stockAtk or isAtkStock set, entering instead requests the attack at once through
 * calcPerStartAtk_L, but only while playerIsNear is false.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack : MonoBehaviour {
	
	public GameObject enemy;
	public bool playerIsNear;
	public float secWaitToRun=3;
	public float secWaitToAtk=1.5f;
	public bool stockAtk;
	public bool isAtkStock;

	// Use this for initialization
	void Start () {
		if(!stockAtk){
			StartCoroutine(sendRun());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		switch(other.tag){
		case "Player":
			StopCoroutine("sendRun");
			if(!stockAtk && !isAtkStock){
			playerIsNear=true;
			enemy.GetComponent<EnemyController>().idleTime();
			StartCoroutine(sendAttack());
			}else if(!playerIsNear){
				enemy.GetComponent<EnemyController>().idleTime();
				enemy.GetComponent<EnemyController>().calcPerStartAtk_L(secWaitToAtk);
			}
			break;
		}
		
	}

	public IEnumerator sendAttack(){
			yield return new WaitForSeconds(secWaitToAtk);
		// Checked again after the wait, so if the player left meanwhile and OnTriggerExit cleared
		// the flag, no attack starts.
		if(playerIsNear){
			enemy.GetComponent<EnemyController>().calcPerStartAtk(secWaitToAtk);
		}
	}
	
	
	void OnTriggerExit (Collider other) {
		switch(other.tag){
		case "Player":
			if(!stockAtk){
			playerIsNear=false;
			enemy.GetComponent<EnemyController>().idleTime();
			StartCoroutine("sendRun");
			}else{
				enemy.GetComponent<EnemyController>().idleTime();
				StartCoroutine("sendRun");
			}
			break;
		}
		
	}

	public IEnumerator sendRun(){
		yield return new WaitForSeconds(secWaitToRun);
		enemy.GetComponent<EnemyController>().calcPerStartRun(secWaitToRun);
	}
}
