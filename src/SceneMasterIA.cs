using UnityEngine;

public class SceneMasterIA : MonoBehaviour {

	public GameObject enemyMelee;
	public GameObject enemyRange;
	public GameObject enemyBoss;
	public GameObject enemyReceiveDmgParticle;
	public GameObject enemyDoMeleeDmgParticle;
	public GameObject enemyDoRangeDmgParticle;
	public GameObject enemyDeathParticle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
