/*
 * Runs a boss ship fight. moveShip is a self-restarting coroutine that makes three random point
 * picks per cycle and stores each as an index 1–5 in whereToGo; Update turns a nonzero index into
 * iTween move and tilt tweens and resets it to 0. Waits and tween lengths depend on which shipLife
 * band the ship is in. shoot loops on its own and fires bursts while stopShoot is clear; moveShip
 * sets that flag during the pause at the end of each cycle. Hits tagged SpaceCannonBall lower
 * shipLife, and at zero the ship spawns death effects and a drop, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class SpaceShipController : MonoBehaviour
{
	public GameObject bullet;
	public GameObject pivotWeapon;
	public GameObject particleCannon;
	public Transform point1;
	public Transform point2;
	public Transform point3;
	public Transform point4;
	public Transform point5;
	/// <summary>
	/// Point index 1–5 waiting for Update to start a move; 0 means no move is pending.
	/// </summary>
	public int whereToGo;
	public float timeToMove = 1f;
	public Transform rot1;
	public Transform rot2;
	public Transform rot3;
	public GameObject particleDmg;
	public GameObject particleDeath;
	public int shipLife=100;
	private bool stopShoot;
	
	public float waitToNextMoveFullLife = 0.5f;
	public float wFullLifeMoveTime = 1f;
	public float waitToNextMove2_3Life = 0.5f;
	public float w2_3LifeMoveTime = 1f;
	public float waitToNextMoveHalfLife = 0.5f;
	public float wHalfLifeMoveTime = 1f;
	public float waitToNextMove1_3Life = 0.5f;
	public float w1_3LifeMoveTime = 1f;
	public float waitToAtk = 1f;
	public float justWait = 5f;
	public int amountShoot = 3;
	public float timeBetweenShoots = 0.2f;
	public int dmgCannonSpace = 4;
	public AudioClip dmgSound;
	public AudioClip provokeSound;
	public GameObject bossAlien;
	public GameObject bossShip;
	/// <summary>
	/// Duration of the next move tween; the tilt takes moveTime − 0.3 s and the level-out the
	/// remaining 0.3 s.
	/// </summary>
	public float moveTime = 1f;
	public GameObject dropItem;
	public Transform dropItemArea;

	void Start ()
	{
		StartCoroutine (moveShip ());
		StartCoroutine (shoot ());
	}
	
	public IEnumerator moveShip ()
	{
		yield return new WaitForSeconds (timeToMove);
		stopShoot = false;
		// First pick: five 20-value buckets of 0–99 map evenly to points 1–5, with no repeat
		// check.
		int chance = Random.Range (0, 100);
		int lastPoint=0;
		if (chance>=0 && chance<20) {
			whereToGo=1;
			lastPoint=whereToGo;
		} else if (chance>=20 && chance<40) {
			whereToGo=2;
			lastPoint=whereToGo;
		} else if (chance>=40 && chance<60) {
			whereToGo=3;
			lastPoint=whereToGo;
		} else if (chance>=60 && chance<80) {
			whereToGo=4;
			lastPoint=whereToGo;
		} else if (chance>=80 && chance<100) {
			whereToGo=5;
			lastPoint=whereToGo;
		}
		// Bands: 1–24 uses the 1_3 settings, 25–49 the half settings, 50–74 the 2_3 settings, and
		// anything else (75 and up, or 0 and below) the full-life ones; e.g. shipLife 60 waits
		// waitToNextMove2_3Life. moveTime is set after the wait, so it governs the next leg, not
		// the one Update just started.
		if (shipLife>=1 && shipLife<25){
			yield return new WaitForSeconds(waitToNextMove1_3Life);
			moveTime=w1_3LifeMoveTime;
		}else if(shipLife>=25 && shipLife<50){
			yield return new WaitForSeconds(waitToNextMoveHalfLife);
			moveTime=wHalfLifeMoveTime;
		}else if(shipLife>=50 && shipLife<75){
			yield return new WaitForSeconds(waitToNextMove2_3Life);
			moveTime=w2_3LifeMoveTime;
		}else{
			yield return new WaitForSeconds(waitToNextMoveFullLife);
			moveTime=wFullLifeMoveTime;
		}
		// Second pick uses the same buckets, but a hit on lastPoint shifts to the next index, with
		// 5 wrapping to 1, so the previous pick is never repeated; e.g. lastPoint 3 and chance 45
		// gives 4.
		chance = Random.Range (0, 100);
		if (chance>=0 && chance<20) {
			if(lastPoint!=1){
				whereToGo=1;
				lastPoint=whereToGo;
			}else{
				whereToGo=2;
				lastPoint=whereToGo;
			}
		} else if (chance>=20 && chance<40) {
			if(lastPoint!=2){
				whereToGo=2;
				lastPoint=whereToGo;
			}else{
				whereToGo=3;
				lastPoint=whereToGo;
			}
		} else if (chance>=40 && chance<60) {
			if(lastPoint!=3){
				whereToGo=3;
				lastPoint=whereToGo;
			}else{
				whereToGo=4;
				lastPoint=whereToGo;
			}
		} else if (chance>=60 && chance<80) {
			if(lastPoint!=4){
				whereToGo=4;
				lastPoint=whereToGo;
			}else{
				whereToGo=5;
				lastPoint=whereToGo;
			}
		} else if (chance>=80 && chance<100) {
			if(lastPoint!=5){
				whereToGo=5;
				lastPoint=whereToGo;
			}else{
				whereToGo=1;
				lastPoint=whereToGo;
			}

		}

		if (shipLife>=1 && shipLife<25){
			yield return new WaitForSeconds(waitToNextMove1_3Life);
			moveTime=w1_3LifeMoveTime;
		}else if(shipLife>=25 && shipLife<50){
			yield return new WaitForSeconds(waitToNextMoveHalfLife);
			moveTime=wHalfLifeMoveTime;
		}else if(shipLife>=50 && shipLife<75){
			yield return new WaitForSeconds(waitToNextMove2_3Life);
			moveTime=w2_3LifeMoveTime;
		}else{
			yield return new WaitForSeconds(waitToNextMoveFullLife);
			moveTime=wFullLifeMoveTime;
		}
		
		Debug.Log ("Fase 3");
		// Third pick uses only points 1, 3 and 5 (0–32, 33–65, 66–99, so 5 is slightly likelier),
		// with the same repeat avoidance: 1→3, 3→5, 5→1.
		chance = Random.Range (0, 100);
		if (chance>=0 && chance<33) {
			if(lastPoint!=1){
				whereToGo=1;
				lastPoint=whereToGo;
			}else{
				whereToGo=3;
				lastPoint=whereToGo;
			}
		} else if (chance>=33 && chance<66) {
			if(lastPoint!=3){
				whereToGo=3;
				lastPoint=whereToGo;
			}else{
				whereToGo=5;
				lastPoint=whereToGo;
			}
		} else {
			if(lastPoint!=5){
				whereToGo=5;
				lastPoint=whereToGo;
			}else{
				whereToGo=1;
				lastPoint=whereToGo;
			}
		}

		audio.clip=provokeSound;
		audio.Play();
		// Shooting pauses from here through justWait and the next cycle's timeToMove, because
		// stopShoot is cleared only at the start of a cycle. shoot checks the flag only before
		// each burst, so a burst already running finishes.
		stopShoot=true;
		yield return new WaitForSeconds (justWait);
		// The cycle chain ends once shipLife is no longer positive; otherwise a new cycle starts.
		if (shipLife>0) {
			StartCoroutine (moveShip ());
		}
	}
	
	public IEnumerator shoot ()
	{
		if (!stopShoot) {
			// Each round spawns the cannon particle and then the bullet 0.1 s later; e.g.
			// amountShoot 3 gives a 0.6 s burst, followed by timeBetweenShoots before the next
			// check. The coroutine restarts itself and keeps running until the object is
			// destroyed.
			for (int i=0; i<amountShoot; i++) {
				Instantiate (particleCannon, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
				yield return new WaitForSeconds(0.1f);
				Instantiate (bullet, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
				yield return new WaitForSeconds(0.1f);
			}
		}
		yield return new WaitForSeconds (timeBetweenShoots);
		StartCoroutine (shoot ());
	}
	
	void Update ()
	{
		// Resetting whereToGo before tweening makes each pick start exactly one move.
		if (whereToGo == 1) {
			
			whereToGo=0;
			iTween.MoveTo (gameObject, iTween.Hash (
				"position", point1.position,
				"time", moveTime,
				"easetype", iTween.EaseType.linear
				));
			// The tilt ends 0.3 s before the move, so rotateZero's 0.3 s level-out to rot3
			// finishes at the same time as the move.
			iTween.RotateTo (gameObject, iTween.Hash (
				"rotation", rot1.transform,
				"time", moveTime-0.3f,
				"oncompletetarget", this.gameObject,
				"oncomplete", "rotateZero",
				"easetype", iTween.EaseType.linear
				));
		}else if (whereToGo == 2) {
			
			whereToGo=0;
			iTween.MoveTo (gameObject, iTween.Hash (
				"position", point2.position,
				"time", moveTime,
				"easetype", iTween.EaseType.linear
				));
			// Tilts toward rot2 when the target lies at larger X, otherwise toward rot1; points 1
			// and 5 skip this test and always use rot1 and rot2.
			if(transform.position.x<point2.position.x){
				iTween.RotateTo (gameObject, iTween.Hash (
					"rotation", rot2.transform,
					"time", moveTime-0.3f,
					"oncompletetarget", this.gameObject,
					"oncomplete", "rotateZero",
					"easetype", iTween.EaseType.linear
					));
			}else{
				iTween.RotateTo (gameObject, iTween.Hash (
				"rotation", rot1.transform,
				"time", moveTime-0.3f,
				"oncompletetarget", this.gameObject,
				"oncomplete", "rotateZero",
				"easetype", iTween.EaseType.linear
				));
			}
		}else if (whereToGo == 3) {
			
			whereToGo=0;
			iTween.MoveTo (gameObject, iTween.Hash (
				"position", point3.position,
				"time", moveTime,
				"easetype", iTween.EaseType.linear
				));
			if(transform.position.x<point3.position.x){
				iTween.RotateTo (gameObject, iTween.Hash (
					"rotation", rot2.transform,
					"time", moveTime-0.3f,
					"oncompletetarget", this.gameObject,
					"oncomplete", "rotateZero",
					"easetype", iTween.EaseType.linear
					));
			}else{
				iTween.RotateTo (gameObject, iTween.Hash (
				"rotation", rot1.transform,
				"time", moveTime-0.3f,
				"oncompletetarget", this.gameObject,
				"oncomplete", "rotateZero",
				"easetype", iTween.EaseType.linear
				));
			}
		}else if (whereToGo == 4) {
			
			whereToGo=0;
			iTween.MoveTo (gameObject, iTween.Hash (
				"position", point4.position,
				"time", moveTime,
				"easetype", iTween.EaseType.linear
				));
			if(transform.position.x<point4.position.x){
				iTween.RotateTo (gameObject, iTween.Hash (
					"rotation", rot2.transform,
					"time", moveTime-0.3f,
					"oncompletetarget", this.gameObject,
					"oncomplete", "rotateZero",
					"easetype", iTween.EaseType.linear
					));
			}else{
				iTween.RotateTo (gameObject, iTween.Hash (
				"rotation", rot1.transform,
				"time", moveTime-0.3f,
				"oncompletetarget", this.gameObject,
				"oncomplete", "rotateZero",
				"easetype", iTween.EaseType.linear
				));
			}
		}else if (whereToGo == 5) {
			
			whereToGo=0;
			iTween.MoveTo (gameObject, iTween.Hash (
				"position", point5.position,
				"time", moveTime,
				"easetype", iTween.EaseType.linear
				));
				iTween.RotateTo (gameObject, iTween.Hash (
					"rotation", rot2.transform,
					"time", moveTime-0.3f,
					"oncompletetarget", this.gameObject,
					"oncomplete", "rotateZero",
					"easetype", iTween.EaseType.linear
					));
			
		}
	}

	public void rotateZero(){

		iTween.RotateTo (gameObject, iTween.Hash (
				"rotation", rot3.transform,
				"time", 0.3f,
				"easetype", iTween.EaseType.linear
				));
		whereToGo = 0;
	}

	void ApplyDamageSpace ()
	{
		StartCoroutine (ChangeShaderTintSpace());
	}
	
	IEnumerator ChangeShaderTintSpace ()
	{

		audio.clip = dmgSound;
		audio.Play();
		// The two alien material slots and the three ship material slots flash red for 0.1 s.
		bossAlien.renderer.materials [0].SetColor ("_Color", Color.red);
		bossAlien.renderer.materials [1].SetColor ("_Color", Color.red);
		bossShip.renderer.materials [0].SetColor ("_Color", Color.red);
		bossShip.renderer.materials [1].SetColor ("_Color", Color.red);
		bossShip.renderer.materials [2].SetColor ("_Color", Color.red);
		// Each hit removes dmgCannonSpace; with the defaults of 100 and 4, the 25th hit brings
		// shipLife to 0.
		shipLife = shipLife-dmgCannonSpace;
		yield return new WaitForSeconds (0.1f);	
		bossAlien.renderer.materials [0].SetColor ("_Color", Color.white);
		bossAlien.renderer.materials [1].SetColor ("_Color", Color.white);
		bossShip.renderer.materials [0].SetColor ("_Color", Color.white);
		bossShip.renderer.materials [1].SetColor ("_Color", Color.white);
		bossShip.renderer.materials [2].SetColor ("_Color", Color.white);
		Instantiate (particleDmg, transform.position, transform.rotation);
		// Death plays the effect now and places the drop item after 1 s, then destroys the ship;
		// OnTriggerEnter ignores new hits meanwhile because shipLife is no longer positive.
		if (shipLife <= 0) {
			Instantiate (particleDeath, transform.position, particleDeath.transform.rotation);
			yield return new WaitForSeconds (1f);	
			Instantiate (dropItem, dropItemArea.transform.position, dropItem.transform.rotation);
			Destroy (gameObject);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		switch (other.tag) {
		case "SpaceCannonBall":
			if (shipLife > 0)
				ApplyDamageSpace ();
			break;
		}
	}

}
