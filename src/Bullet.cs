/*
 * Launches the object along its local up axis at 20 units per second, and destroys it on hitting
 * anything not named like itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public float bulletForce = 10f;

	void Start () {
		rigidbody.AddRelativeForce (new Vector3(0,20,0),ForceMode.VelocityChange);
	}
	void OnCollisionEnter(Collision other){
		
		foreach (ContactPoint contact in other.contacts){
			
			if(other.gameObject.name != gameObject.name){
				
				Destroy(gameObject);
				
			}
			
		}
	}
}
