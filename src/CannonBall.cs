/*
 * Drops balls at random points over the object's box collider in repeating volleys. Each volley
 * spawns amountOfBalls copies 0.1 seconds apart, 10 units above the object, then waits
 * timeBetweenShoots and starts the next volley. killMe destroys the spawner, which also ends the
 * volleys.
 */
using UnityEngine;
using System.Collections;

public class CannonBall : MonoBehaviour {

	public GameObject ball;

	public int amountOfBalls = 3;
	public float timeBetweenShoots = 3f;


	
	IEnumerator Start () {
		StartCoroutine(generateBalls());
		yield return new WaitForSeconds(0);
	}

	IEnumerator generateBalls(){
		for(int i = 0; i < amountOfBalls; i++){
			Vector3 tempPos = Vector3.zero;
			// Offsets run from zero to half the collider size, so with an x size of 4 a ball lands
			// within 2 units of the centre on x.
			float tempX = Random.Range(0,gameObject.GetComponent<BoxCollider>().size.x/2) ;
			float tempZ = Random.Range(0,gameObject.GetComponent<BoxCollider>().size.z/2) ;
			int randomChance = Random.Range(0,100);
			// Each quarter of the 0-99 roll picks one diagonal quadrant, so all four are equally
			// likely.
			if(randomChance >= 0 && randomChance < 25){
				
					tempX = transform.position.x - tempX;
					tempZ = transform.position.z + tempZ;

			}else if(randomChance >= 25 && randomChance < 50){
				
					tempX = transform.position.x + tempX;
					tempZ = transform.position.z - tempZ;

			}else if(randomChance >= 50 && randomChance < 75){

					tempX = transform.position.x - tempX;
					tempZ = transform.position.z - tempZ;

			}else{
				
					tempX = transform.position.x + tempX;
					tempZ = transform.position.z + tempZ;

			}

			tempPos = new Vector3(tempX,transform.position.y + 10,tempZ);
			Instantiate(ball, tempPos,ball.transform.rotation);
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(timeBetweenShoots);

		// Each volley starts the next as a new coroutine instead of looping.
		StartCoroutine(generateBalls());
	}
	void Update () {
	
	}
	public void killMe(){
		Destroy(gameObject);
	}
}
