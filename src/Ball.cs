/*
 * Pushes the ball down on start and, on its first collision, plays its sound, spawns two effects,
 * stops reacting physically and removes itself after 1.4 seconds.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	public GameObject explosionParticle;
	public GameObject explosion;

	public int gravity = 100;
	
	void Start () {
		rigidbody.AddForce(Vector3.down * gravity);

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter(Collision other){
		
		foreach (ContactPoint contact in other.contacts){
			audio.Play();
			Instantiate(explosionParticle,gameObject.transform.position,transform.rotation);
			Instantiate(explosion,gameObject.transform.position,transform.rotation);

			rigidbody.isKinematic = true;
			collider.isTrigger = true;
			Destroy(gameObject,1.4f);
			// Only the first contact point is handled, so the effects spawn once per collision.
			break;
		}
		
	}
}
