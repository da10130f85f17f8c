using UnityEngine;

public class BossAttackArea : MonoBehaviour {
	
	private int kindOfBoss; /* caso seja "1" Samurai; caso seja "2" Chinês; caso "3" Pirata [teste]*/
	
	
	// Use this for initialization
	void Start () {
		kindOfBoss = transform.parent.gameObject.GetComponent<BossController>().kindOfBoss;		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void  OnTriggerEnter ( Collider other  ){
	switch(other.tag){
			case "Player":
				transform.parent.gameObject.GetComponent<BossController>().makeMeleeAtk ();
				break;
			}
	}
	
	void OnTriggerExit ( Collider other ){
		switch(other.tag){
			case "Player":
			if(kindOfBoss != 3){
				StartCoroutine(transform.parent.gameObject.GetComponent<BossController>().makeDecisions());
			}
				break;
			}
	}
}
