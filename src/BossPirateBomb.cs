/*
 * Works as a fuse for a thrown bomb: after timeToExplode seconds it spawns the explosion effect,
 * then 0.1 seconds later a damage sphere at the same spot, and then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BossPirateBomb : MonoBehaviour {

	public GameObject explosion;
	public GameObject dmgSphere;
	public float timeToExplode = 3.0f;
	
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(timeToExplode);
		Instantiate(explosion, transform.position, explosion.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		Instantiate(dmgSphere, transform.position, dmgSphere.transform.rotation);
		Destroy(gameObject);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
