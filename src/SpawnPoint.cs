/*
 * Spawns melee enemies, taken from the scene's SceneMasterIA, at random spots around this object,
 * each preceded by a spawn particle. Start runs the first wave of quantitySpawn enemies. Each
 * enemy gets this object as spawFather, and reduceEnemys counts down until zero, when the
 * EnableSpawnPoint set as fatherTrigger unlocks its blocks. countEnemys, once called, polls every
 * second and may start top-up waves.
 */
using UnityEngine;
using System.Collections;

public class SpawnPoint : MonoBehaviour {
	public GameObject particleSpawn;
	GameObject enemy;
	public int quantitySpawn;
	public float timeToStarSpawn;
	public float timeBetweenSpawn;
	private int qtdEnemys;
	public int maxEnemysInAtk=3;
	public GameObject cannonBallTrigger;
	public bool needBombArea;
	public bool isSpace;
	public GameObject fatherTrigger;
	private int amountUsed = 1;
	private bool canSpawn=true;
	public float timeAfterEndWave=1f;

	// Use this for initialization
	void Start () {
		qtdEnemys = quantitySpawn;
		enemy = GameObject.Find ("__SceneMasterIA").GetComponent<SceneMasterIA>().enemyMelee;
		StartCoroutine (spawnProcess (0, qtdEnemys));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator spawnProcess (int startNumber, int amountOfSpawns)
	{
		// canSpawn stays false for the whole wave, so countEnemys cannot start an overlapping one.
		canSpawn=false;
		yield return new WaitForSeconds (timeToStarSpawn);
			for (int i=startNumber; i<amountOfSpawns; i++) {
				float tempX = 0, tempZ = 0;

				// Offsets are drawn from 0 to half the BoxCollider's size, and a 0–99 roll picks
				// one of four quadrants around the transform position; e.g. a 4×6 collider at (10,
				// y, 20) with a roll of 30 gives x in 10–12 and z in 17–20.
				tempX = Random.Range (0, gameObject.GetComponent<BoxCollider> ().size.x / 2);
				tempZ = Random.Range (0, gameObject.GetComponent<BoxCollider> ().size.z / 2);

				int tempNegative = Random.Range (0, 100);	

				if (tempNegative >= 0 && tempNegative < 25) {
					tempX = transform.position.x - tempX;
					tempZ = transform.position.z + tempZ;
				} else if (tempNegative >= 25 && tempNegative < 50) {
					tempX = transform.position.x + tempX;
					tempZ = transform.position.z - tempZ;
				} else if (tempNegative >= 50 && tempNegative < 75) {
					tempX = transform.position.x - tempX;
					tempZ = transform.position.z - tempZ;
				} else {
					tempX = transform.position.x + tempX;
					tempZ = transform.position.z + tempZ;
				}

				Vector3 instPos = new Vector3 (tempX, transform.position.y + 0.5f, tempZ);

				if (!isSpace) {
					Instantiate (particleSpawn, instPos, Quaternion.Euler (Vector3.forward));
				} else {
					Instantiate (particleSpawn, instPos, particleSpawn.transform.rotation);
				}

				yield return new WaitForSeconds (0.5f);
				GameObject newEnemy = Instantiate (enemy, instPos, Quaternion.Euler (new Vector3 (0, 160, 0))) as GameObject;
				newEnemy.GetComponentInChildren<EnemyController>().spawFather=gameObject;
				yield return new WaitForSeconds (timeBetweenSpawn);
				amountUsed = amountUsed + 1;
			}

		if (needBombArea) {
			yield return new WaitForSeconds(timeAfterEndWave);
			cannonBallTrigger.SetActive(true);
		}
		canSpawn=true;
	}

	IEnumerator checkEnemys ()
	{
		yield return new WaitForSeconds (1f);
		countEnemys ();
	}
	
	public void countEnemys ()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		if (enemies.Length <= maxEnemysInAtk && amountUsed <= quantitySpawn && canSpawn) {
			// Tops the group up to maxEnemysInAtk: with the default of 3 and one enemy present,
			// two more spawn, counting on from amountUsed.
			int freeSlots = maxEnemysInAtk - enemies.Length;
			StartCoroutine (spawnProcess (amountUsed, amountUsed + freeSlots));
		}

		StartCoroutine (checkEnemys ());
	}

	public void reduceEnemys(){
		qtdEnemys = qtdEnemys - 1;
		remainEnemy ();
	}
	
	private void remainEnemy(){
		// Fires only on exactly zero, so the unlock happens once.
		if (qtdEnemys == 0) {
			fatherTrigger.GetComponent<EnableSpawnPoint>().unlockBlocks();
		}
	}
}
