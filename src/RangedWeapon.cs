using UnityEngine;

public class RangedWeapon : MonoBehaviour {

	//projetil com a tag "RangedWeapon", um Rigidbody e um trigger
	public GameObject projectile;
	public float speed = 10f;

	private Transform bulletPos;

	void SetPos (Transform pos) {
		bulletPos = pos;
	}

	void Shoot () {
		GameObject shot = Instantiate(projectile, bulletPos.position, bulletPos.rotation) as GameObject;
		shot.rigidbody.velocity = bulletPos.forward * speed;
	}
}
